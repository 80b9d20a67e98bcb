namespace Garretor.Dispenser
{
    /// <summary>
    /// The machine's settings that the link wait charts read.
    /// </summary>
    public class DispConfig
    {
        public WorkConfig Work { get; set; }
    }
}
