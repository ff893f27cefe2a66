// Stand-in for the CAD application (host): string formatting that the API's messages use.
namespace OblaLio
{
    public static class StringHelper
    {
        public static string Quote(string text)
        {
            return "\"" + text + "\"";
        }
    }
}
