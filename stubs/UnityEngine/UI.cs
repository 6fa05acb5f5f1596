// Stand-in for Unity UI, TextMesh Pro and the event system: coloured images, texts that report
// their changes, and the pointer events that a scene wires to a UI object.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class TextMesh : Component
    {
        string value = "";

        public string text
        {
            get => value;
            set => this.value = Change(this, this.value, value);
        }

        /// <summary>Reports a text that really changes; some scripts set the same text every frame.</summary>
        internal static string Change(Component owner, string old, string value)
        {
            if (old != value)
                Engine.Report("text " + owner.name + ": " + value);
            return value;
        }
    }
}

namespace UnityEngine.UI
{
    public class Image : Behaviour
    {
        public Color color = Color.white;
    }

    public class RawImage : Behaviour
    {
        public Color color = Color.white;
    }
}

namespace TMPro
{
    using UnityEngine;

    public class TMP_Text : Behaviour
    {
        string value = "";

        public string text
        {
            get => value;
            set => this.value = TextMesh.Change(this, this.value, value);
        }
    }
}

namespace UnityEngine.EventSystems
{
    public enum EventTriggerType
    {
        PointerEnter,
        PointerExit,
        PointerClick
    }

    public class EventTrigger : MonoBehaviour
    {
        public class Entry
        {
            public EventTriggerType eventID;
            public Action callback;
        }

        public List<Entry> triggers = new List<Entry>();

        /// <summary>The event system's part: runs the handlers wired to this pointer event.</summary>
        public void Execute(EventTriggerType id)
        {
            foreach (Entry entry in triggers)
                if (entry.eventID == id)
                    entry.callback();
        }
    }
}
