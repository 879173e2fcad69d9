/*
 * Shows and hides dropped-item boxes in the scene in answer to world events. A drop event takes a
 * "DropBox" object from the pool, places it at the box's position, gives its controller the box id
 * and remembers it by that id; a destroy event returns the remembered object to the pool and
 * forgets it.
 */
using System.Collections.Generic;
using UnityEngine;

namespace BelnoFen.Game.Controllers
{
    public class DropItems : MonoBehaviour
    {
        /// <summary>
        /// Box id to its pooled scene object, written by the drop handler and read by the destroy
        /// handler.
        /// </summary>
        private Dictionary<int, GameObject> boxes = new Dictionary<int, GameObject>();

        void Awake()
        {
            // Handlers are added in Awake and removed in OnDestroy, so they never outlive this
            // component.
            Events.instance.AddListener<EventDropItem>(DropItemListener);
            Events.instance.AddListener<EventDropItemDestroy>(DropItemDestroyListener);
        }

        void OnDestroy()
        {
            Events.instance.RemoveListener<EventDropItem>(DropItemListener);
            Events.instance.RemoveListener<EventDropItemDestroy>(DropItemDestroyListener);
        }

        void DropItemListener(EventDropItem arg)
        {
            GameObject obj = PullObjects.Get("DropBox");
            obj.transform.position = arg.box.pos;
            obj.GetComponent<DropboxController>().id = arg.box.id;
            obj.SetActive(true);
            // Indexer assignment, so a repeated id replaces the stored object instead of throwing
            // as Add would.
            boxes[arg.box.id] = obj;
        }

        void DropItemDestroyListener(EventDropItemDestroy arg)
        {
            GameObject obj;
            // A destroy for an id never shown here is ignored.
            if (boxes.TryGetValue(arg.id, out obj))
            {
                PullObjects.Return(obj);
                boxes.Remove(arg.id);
            }
        }
    }
}
