// Stands in for Unity's UI package (UnityEngine.UI and UnityEngine.Events): the widgets that src/
// and the scenes use, with onClick calls that the start presses by Invoke.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public delegate void UnityAction<T0>(T0 arg0);

    public class UnityEvent
    {
        List<UnityAction> calls = new List<UnityAction>();
        List<KeyValuePair<UnityAction<GameObject>, GameObject>> persistentCalls = new List<KeyValuePair<UnityAction<GameObject>, GameObject>>();

        public void AddListener(UnityAction call)
        {
            calls.Add(call);
        }

        /// <summary>
        /// A call wired in the scene, with an object as its argument: a copy made by Instantiate
        /// passes the copy of that object.
        /// </summary>
        public void AddPersistentListener(UnityAction<GameObject> call, GameObject argument)
        {
            persistentCalls.Add(new KeyValuePair<UnityAction<GameObject>, GameObject>(call, argument));
        }

        public void RemoveAllListeners()
        {
            calls.Clear();
        }

        public void Invoke()
        {
            foreach (var call in persistentCalls.ToArray())
            {
                call.Key(call.Value);
            }
            foreach (UnityAction call in calls.ToArray())
            {
                call();
            }
        }

        internal UnityEvent Copy(Dictionary<Object, Object> map)
        {
            var copy = new UnityEvent();
            copy.calls.AddRange(calls);
            copy.persistentCalls.AddRange(persistentCalls.Select(call => new KeyValuePair<UnityAction<GameObject>, GameObject>(
                call.Key, map.ContainsKey(call.Value) ? (GameObject)map[call.Value] : call.Value)));
            return copy;
        }
    }
}

namespace UnityEngine.UI
{
    public class Button : MonoBehaviour
    {
        public Events.UnityEvent onClick = new Events.UnityEvent();

        public Image image
        {
            get { return GetComponent<Image>(); }
        }

        internal override void Remap(Dictionary<Object, Object> map)
        {
            base.Remap(map);
            onClick = onClick.Copy(map);
        }
    }

    public class Image : MonoBehaviour
    {
        public Sprite sprite;
        public Color color = Color.white;
    }

    public class Text : MonoBehaviour
    {
        public string text;
    }

    public class ScrollRect : MonoBehaviour
    {
        public Vector2 velocity;
    }

    public class Mask : MonoBehaviour
    {
    }
}
