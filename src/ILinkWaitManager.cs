namespace Garretor.Dispenser.Managers.LinkWaits
{
    public interface ILinkWaitManager
    {
    }
}
