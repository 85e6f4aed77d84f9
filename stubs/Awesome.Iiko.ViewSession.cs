// Stand-in for Awesome.Iiko.ViewSession, which is not served. The real library runs the plugin's
// WPF windows inside the till; WPF does not run here, so opening and closing the session do
// nothing.
namespace Awesome.Iiko.ViewSession
{
    public static class ViewSession
    {
        public static void Initialize()
        {
        }

        public static void Shutdown()
        {
        }
    }
}
