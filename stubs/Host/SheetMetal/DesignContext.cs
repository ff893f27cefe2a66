// Stand-in for the CAD application (host): the design context of a window, the context the form commands work in.
namespace OblaLio.UserInterface
{
    public interface IDesignContext
    {
        IInteractionWindow Window { get; }
    }
}
