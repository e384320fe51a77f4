// Stand-in for the Unity engine: Component and MonoBehaviour. The frame loop (Host) calls the
// scripts' Awake, OnEnable, Start, Update, LateUpdate, OnGUI and OnTriggerEnter by name.
using System.Collections;

namespace UnityEngine
{
    public class Component : Object
    {
        internal bool awake;
        internal bool started;

        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }
        public Renderer renderer { get { return GetComponent<Renderer>(); } }
        public AudioSource audio { get { return GetComponent<AudioSource>(); } }
        public Animation animation { get { return GetComponent<Animation>(); } }

        public override string name
        {
            get { return gameObject.name; }
            set { gameObject.name = value; }
        }

        public string tag
        {
            get { return gameObject.tag; }
            set { gameObject.tag = value; }
        }

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }
    }

    public class Coroutine
    {
        internal IEnumerator routine;
        internal MonoBehaviour owner;
        internal string method;
        internal float wakeAt;
        internal int frame;
    }

    public class MonoBehaviour : Component
    {
        /// <summary>
        /// Runs the routine up to its first yield at once; Host resumes it after each Update.
        /// </summary>
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            Coroutine c = new Coroutine();
            c.routine = routine;
            c.owner = this;
            Host.Resume(c);
            return c;
        }

        public Coroutine StartCoroutine(string methodName)
        {
            Coroutine c = StartCoroutine((IEnumerator)Host.Call(this, methodName));
            c.method = methodName;
            return c;
        }

        /// <summary>
        /// Stops this behaviour's coroutines that were started by this method name.
        /// </summary>
        public void StopCoroutine(string methodName)
        {
            Host.Stop(this, methodName);
        }
    }

    public class WaitForSeconds
    {
        internal float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }
}
