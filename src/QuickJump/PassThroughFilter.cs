/*
 * IFocusWriter that lets everything through: every item and path is accepted, and RejectAll always
 * returns false.
 */
namespace QuickJump
{
    internal sealed class PassThroughFilter : IFocusWriter
    {
        public bool AcceptItem(GuiThreadContext context)
        {
            return true;
        }

        public bool RejectAll()
        {
            return false;
        }

        public bool AcceptPath(string path)
        {
            return true;
        }
    }
}
