/*
 * Base for views the manager registers. It has virtual lifecycle hooks with empty defaults and a
 * public back entry that forwards to an overridable BackButton.
 */
using UnityEngine;

namespace dalmeTra.BlueMarbleM.Client.UI
{
    public class ViewController : MonoBehaviour
    {
        public GameObject RootView;
        public bool AllowBackKey = true;

        public virtual void OnCreate(string assetName)
        {
            // When the prefab leaves RootView unset, it defaults to this object.
            if (RootView == null)
                RootView = gameObject;
        }

        public virtual void CreateContents()
        {
        }

        public virtual void DestroyContents()
        {
        }

        public virtual void OnResume()
        {
        }

        protected virtual void BackButton()
        {
        }

        public void OnClickBack()
        {
            BackButton();
        }
    }
}
