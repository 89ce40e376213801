// Stand-in for the StartApp ads SDK: no ad is ever shown here; each call prints one line.
namespace StartApp
{
    public static class StartAppWrapper
    {
        public static void loadAd() => System.Console.WriteLine("StartAppWrapper.loadAd");

        /// <summary>Shows no exit ad, so it answers false and the caller handles the back key itself.</summary>
        public static bool onBackPressed(string gameObjectName)
        {
            System.Console.WriteLine("StartAppWrapper.onBackPressed " + gameObjectName);
            return false;
        }
    }
}
