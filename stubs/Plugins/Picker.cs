// Stand-in for the Picker plug-in: items (children of the layout group) laid out along an axis; ScrollTo selects one.
using System;
using UnityEngine;

namespace Picker
{
    public class PickerItem : MonoBehaviour
    {
    }

    public class PickerLayoutGroup : MonoBehaviour
    {
    }

    public class PickerScrollRect : MonoBehaviour
    {
        public RectTransform.Axis layout = RectTransform.Axis.Horizontal;
        // The select event: receives the selected item's GameObject.
        public Action<GameObject> onSelectItem;

        public float lastItemPosition { get; private set; }

        private Transform Content { get { return GetComponentInChildren<PickerLayoutGroup>(true).transform; } }

        private float PositionOf(PickerItem item)
        {
            var p = item.transform.localPosition;
            return layout == RectTransform.Axis.Horizontal ? p.x : -p.y;
        }

        // Places the items one after another, each at its centre; lastItemPosition is the last one's.
        public void UpdateLayout()
        {
            float offset = 0f;
            foreach (Transform child in Content)
            {
                var item = child.GetComponent<PickerItem>();
                if (item == null)
                {
                    continue;
                }
                var size = item.GetComponent<RectTransform>().sizeDelta;
                float length = layout == RectTransform.Axis.Horizontal ? size.x : size.y;
                lastItemPosition = offset + length / 2f;
                child.localPosition = layout == RectTransform.Axis.Horizontal ? new Vector3(lastItemPosition, 0f, 0f) : new Vector3(0f, -lastItemPosition, 0f);
                offset += length;
            }
        }

        // Selects the item nearest to the position.
        public void ScrollTo(float position, bool immediate)
        {
            PickerItem nearest = null;
            foreach (var item in Content.GetComponentsInChildren<PickerItem>(true))
            {
                if (nearest == null || Mathf.Abs(PositionOf(item) - position) < Mathf.Abs(PositionOf(nearest) - position))
                {
                    nearest = item;
                }
            }
            if (nearest != null)
            {
                ScrollTo(nearest, immediate);
            }
        }

        // Brings the item to the centre and raises onSelectItem with its GameObject.
        public void ScrollTo(PickerItem item, bool immediate)
        {
            Content.localPosition = -item.transform.localPosition;
            onSelectItem?.Invoke(item.gameObject);
        }
    }
}
