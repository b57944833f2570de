// Stand-in for Unity's UI, events, scene manager, event system and the Unity Ads service.
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public class UnityEvent
    {
        internal List<UnityAction> llamadas = new List<UnityAction>();
        public void AddListener(UnityAction call) => llamadas.Add(call);
        public void Invoke() => llamadas.ForEach(l => l());
    }
}

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text;
    }

    public class Image : Behaviour
    {
        public Sprite sprite;
    }

    public class Button : Behaviour
    {
        public Events.UnityEvent onClick = new Events.UnityEvent();
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name;
    }

    public static class SceneManager
    {
        public static void LoadScene(int sceneBuildIndex)
        {
            if (Motor.enFrame) Motor.pendiente = sceneBuildIndex; else Motor.Carga(sceneBuildIndex);
        }

        public static Scene GetActiveScene() => new Scene { name = Motor.escena };
    }
}

namespace UnityEngine.EventSystems
{
    public class EventSystem
    {
        public static EventSystem current = new EventSystem();
        public GameObject currentSelectedGameObject;
    }
}

namespace UnityEngine.Advertisements
{
    public enum ShowResult { Failed, Skipped, Finished }

    public class ShowOptions
    {
        public Action<ShowResult> resultCallback;
    }

    /// <summary>No ad network here: an ad shown is a console line; a rewarded video ends as the viewer left it (Finished unless a test says otherwise).</summary>
    public static class Advertisement
    {
        public static ShowResult resultado = ShowResult.Finished;
        public static bool IsReady(string placementId = null) => true;
        public static void Show() => Console.WriteLine("ad: interstitial");

        public static void Show(string placementId, ShowOptions showOptions)
        {
            Console.WriteLine("ad: " + placementId);
            showOptions.resultCallback(resultado);
        }
    }
}
