/*
 * Generic base for loading screens that shows a panel, a message and a percent label. Each
 * subclass gets its own static Instance, because statics exist once per closed generic type.
 */
using UnityEngine;

namespace dalmeTra.BlueMarbleM.Client.UI
{
    public abstract class UISceneLoadingBase<T> : MonoBehaviour where T : UISceneLoadingBase<T>
    {
        public static T Instance { get; private set; }

        public GameObject Panel;
        public UILabel Message;
        public UILabel Percent;
        float progress;

        public float Progress
        {
            get { return progress; }
            set
            {
                progress = value;
                // Progress is a 0 to 1 fraction and is truncated, not rounded: 0.456 shows 45%,
                // and 1 shows 100%.
                Percent.text = string.Format("{0}%", (int)(value * 100));
            }
        }

        void Awake()
        {
            Instance = (T)this;
        }

        void OnDestroy()
        {
            // Clears the field only if it still holds this object, so a newer screen's Awake is
            // not undone.
            if (Instance == this)
                Instance = null;
        }

        public void Open()
        {
            Panel.SetActive(true);
        }

        public void Play(string message)
        {
            Message.text = message;
        }
    }
}
