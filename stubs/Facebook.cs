// Stand-in for the Facebook SDK's sign-in (Facebook.Unity), not rebuilt: nobody logs in through it here.
namespace Facebook.Unity
{
    public static class FB
    {
        public static bool IsLoggedIn { get { return false; } }

        public static void LogOut()
        {
        }
    }
}
