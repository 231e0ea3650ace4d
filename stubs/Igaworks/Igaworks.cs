// Stand-in for the Igaworks analytics and offerwall plug-in (IgaworksUnityPluginAOS). It records
// each call (Calls) and answers at once; nothing is sent anywhere.
using System.Collections.Generic;

namespace IgaworksUnityAOS
{
    public static class IgaworksUnityPluginAOS
    {
        /// <summary>Every call made, as "Class.method(args)".</summary>
        public static readonly List<string> Calls = new List<string>();

        static void Record(string call) { Calls.Add(call); }

        public static void InitPlugin() { Record("InitPlugin()"); }

        public static class Common
        {
            public static void startApplication() { Record("Common.startApplication()"); }
            public static void startSession() { Record("Common.startSession()"); }
            public static void endSession() { Record("Common.endSession()"); }
            public static void setUserId(string userId) { Record("Common.setUserId(" + userId + ")"); }
        }

        public static class LiveOps
        {
            public static void initialize() { Record("LiveOps.initialize()"); }
            public static void requestPopupResource() { Record("LiveOps.requestPopupResource()"); }
            public static void resume() { Record("LiveOps.resume()"); }
            public static void showPopUp(string spaceKey) { Record("LiveOps.showPopUp(" + spaceKey + ")"); }
        }

        public static class Adpopcorn
        {
            public static void openOfferwall() { Record("Adpopcorn.openOfferwall()"); }
            public static void setSensorLandscapeEnable(bool enable) { Record("Adpopcorn.setSensorLandscapeEnable(" + enable + ")"); }
        }

        public static class Adbrix
        {
            public static void firstTimeExperience(string name) { Record("Adbrix.firstTimeExperience(" + name + ")"); }
            public static void firstTimeExperience(string name, string param) { Record("Adbrix.firstTimeExperience(" + name + "," + param + ")"); }
            public static void retention(string name) { Record("Adbrix.retention(" + name + ")"); }
            public static void retention(string name, string param) { Record("Adbrix.retention(" + name + "," + param + ")"); }
            public static void buy(string name) { Record("Adbrix.buy(" + name + ")"); }
            public static void buy(string name, string param) { Record("Adbrix.buy(" + name + "," + param + ")"); }
        }
    }
}
