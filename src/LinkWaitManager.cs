namespace Garretor.Dispenser.Managers.LinkWaits
{
    public class LinkWaitManager : ILinkWaitManager
    {
    }
}
