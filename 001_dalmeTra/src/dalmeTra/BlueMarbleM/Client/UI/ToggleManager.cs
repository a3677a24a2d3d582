/*
 * Groups serialized NGUI toggles so code can set one by its position in the array and hear about
 * whichever toggle becomes checked.
 */
using System;
using UnityEngine;
using UnityEngine.Events;

namespace dalmeTra.BlueMarbleM.Client.UI
{
    public class ToggleManager : MonoBehaviour
    {
        [Serializable]
        public class ToggleInfo
        {
            public UIToggle toggle;
        }

        public ToggleInfo[] info;

        public void Set(int index, bool isChecked)
        {
            info[index].toggle.value = isChecked;
        }

        public void AddEvent(UnityAction<UIToggle> onChange)
        {
            foreach (var item in info)
            {
                item.toggle.onChange.Add(new EventDelegate(() =>
                {
                    // NGUI sets UIToggle.current while a change is being reported. Requiring value
                    // true means an uncheck never reaches onChange, so a switch reports only the
                    // newly checked toggle.
                    if (UIToggle.current != null && UIToggle.current.value)
                        onChange(UIToggle.current);
                }));
            }
        }
    }
}
