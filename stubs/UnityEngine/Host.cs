// Stand-in for the Unity engine (UnityEngine): the host loop that plays the engine's part (frames, time, input, taps); only the example and the tests call it.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.EventSystems;

namespace UnityEngine
{
    /// <summary>The engine's frame loop and input; only the example and the tests call it, nothing in the game does.</summary>
    public static class Host
    {
        public const float FrameTime = 0.05f;
        static KeyCode[] nextKeys;
        static GameObject[] nextTaps;
        static Vector3? nextPointer;
        static Action nextCall;

        public static bool QuitRequested { get; internal set; }
        public static RuntimePlatform Platform { get => Application.platform; set => Application.platform = value; }

        // Builds the objects of a scene that has just loaded (scenes are not written); the example sets it. Kept across Reset.
        public static Action<string> BuildScene;

        // Sets the keys pressed and the objects tapped in the coming frame; a pointer also sets the mouse position and one touch;
        // a call runs after the taps, as the event system runs a handler bound in the inspector.
        public static void SetInput(KeyCode[] keys, GameObject[] taps, Vector3? pointer = null, Action call = null)
        {
            nextKeys = keys;
            nextTaps = taps;
            nextPointer = pointer;
            nextCall = call;
        }

        public static void Frame()
        {
            SceneGraph.inFrame = true;
            try
            {
                Time.frameCount++;
                Input.Begin(nextKeys, nextPointer);
                foreach (GameObject g in nextTaps ?? new GameObject[0])
                {
                    if (g != null && g.activeInHierarchy)
                    {
                        Tap(g, nextPointer ?? Vector3.zero);
                    }
                }
                nextCall?.Invoke();
                Time.Advance(FrameTime);
                Pass("Start");
                Pass("FixedUpdate");
                Pass("Update");
                foreach (MonoBehaviour m in SceneGraph.live.ToArray())
                {
                    foreach (Coroutine c in m.routines.ToArray())
                    {
                        if (!c.done && c.Ready())
                        {
                            c.Step();
                        }
                    }
                }
                Pass("LateUpdate");
                DG.Tweening.DOTween.Update();
                Application.Tick();
                SceneGraph.Flush();
            }
            finally
            {
                SceneGraph.inFrame = false;
                Input.Clear();
                nextKeys = null;
                nextTaps = null;
                nextPointer = null;
                nextCall = null;
            }
        }

        static void Pass(string message)
        {
            bool start = message == "Start";
            foreach (MonoBehaviour m in SceneGraph.live.ToArray())
            {
                if (m.running && start && !m.started)
                {
                    m.started = true;
                    Messages.Send(m, message);
                }
                else if (m.running && !start && m.started)
                {
                    Messages.Send(m, message);
                }
            }
        }

        static void Tap(GameObject g, Vector2 position)
        {
            var d = new PointerEventData(EventSystem.current) { position = position, pointerCurrentRaycast = new RaycastResult { gameObject = g } };
            ExecuteEvents.ExecuteHierarchy(g, d, ExecuteEvents.pointerDownHandler);
            ExecuteEvents.ExecuteHierarchy(g, d, ExecuteEvents.pointerClickHandler);
        }

        public static void Frames(int n)
        {
            for (int i = 0; i < n; i++)
            {
                Frame();
            }
        }

        public static void Seconds(float s) => Frames((int)Math.Ceiling(s / FrameTime - 1e-4));

        // Reports that other entered self's trigger: OnTriggerEnter(other) on self's scripts.
        public static void Trigger(Component self, Collider other)
        {
            foreach (Component c in self.gameObject.comps.ToArray())
            {
                if (c is MonoBehaviour && self.gameObject.activeInHierarchy)
                {
                    Messages.Send((MonoBehaviour)c, "OnTriggerEnter", other);
                }
            }
        }

        // Adds a script to the placeholder prefab of that name (last path segment), beside its own, as the real prefab has it,
        // or to the part of that name inside it ("Prefab/part");
        // its fields reuse the prefab's objects of the same name and its other scripts. Kept across Reset.
        public static void AddToPrefab(string prefabName, Type component) => Placeholder.AddCompanion(prefabName, component);

        // Makes the part of the placeholder prefab at that path ("Prefab/part[/child]") start hidden, as the real prefab keeps it. Kept across Reset.
        public static void HideInPrefab(string path) => Placeholder.Hide(path);

        // Puts the part of the placeholder prefab named last in the path under the part before it ("Prefab/group/part"), as the real
        // prefab nests it, so that hiding the group hides it. Kept across Reset.
        public static void NestInPrefab(string path) => Placeholder.Nest(path);

        // Makes a script's field in the placeholder prefab ("Prefab[/part]/field") hold the prefab's part of that name, as the real
        // prefab links one object under two names. Kept across Reset.
        public static void ShareInPrefab(string field, string part) => Placeholder.Share(field, part);

        // The object of that name that a tap reaches, the one drawn on top: of the active ones that a script listens to (a pointer
        // handler), the last in hierarchy order (depth first); else the first active one, else the first anywhere.
        public static GameObject Find(string name)
        {
            List<GameObject> all = SceneGraph.All().FindAll(g => g.name == name);
            return all.LastOrDefault(g => g.activeInHierarchy && g.GetComponent<IEventSystemHandler>() != null)
                ?? all.Find(g => g.activeInHierarchy) ?? all.FirstOrDefault();
        }

        // Back to an empty engine: every object destroyed, input, PlayerPrefs, time, scene loads, tweens and caches cleared.
        public static void Reset()
        {
            SceneGraph.Clear();
            Input.Clear();
            Input.mousePosition = Vector3.zero;
            nextKeys = null;
            nextTaps = null;
            nextPointer = null;
            nextCall = null;
            PlayerPrefs.DeleteAll();
            Time.Reset();
            Application.Reset();
            DG.Tweening.DOTween.KillAll();
            EventSystem.current = null;
            Resources.Clear();
            QuitRequested = false;
        }
    }
}
