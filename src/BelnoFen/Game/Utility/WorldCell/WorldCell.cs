/*
 * Base component for one grid cell of world content. A real-time coroutine polls the XZ distance
 * to the loader's target and queues the cell on its loader once inside the load range. It tears
 * the content down once the target is beyond the destroy range. Subclasses override LoadPrefab and
 * DestroyPrefab, and build their objects under the shared Content child that CreateContent makes.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using BelnoFen.Utility;

namespace BelnoFen.Game.Utility.WorldCell
{
    public class WorldCell : MonoBehaviour
    {
        private const float DelayCheckDistMin = 1.0f;
        private const float DelayCheckMul = 1.0f;

        public Status status = Status.Unload;

        public WorldToCellLoad loader;

        private float distLoad = 750.0f;
        private float distDestroy = 875.0f;

        public float distCur; 

        private float DelayCheckDist = 3f;

        public virtual void Start()
        {
            StartCoroutine(ChechDist());
        }

        public virtual void OnDestroy()
        {

        }

        private IEnumerator ChechDist()
        {
            while (true)
            {
                ChechDistUpdate();

                yield return   new WaitForSecondsRealtime(DelayCheckDist);
            }
        }

        public void ChechDistUpdate()
        {
            // Without a target the status stays as it is, and the poll repeats after the current
            // delay.
            if (loader.TargetPoint)
            {
                distCur = MyUtils.getDistanceXZ(transform.position, loader.TargetPoint.transform.position);
                FindCheckDalay(distCur);

                // Status goes from Unload to Loadind here and back to Unload only in
                // DestroyPrefab, so a cell is queued once per load cycle. Between the two ranges
                // nothing changes, which keeps a cell near one edge from toggling.
                if (status == Status.Unload && distCur < distLoad)
                {
                    status = Status.Loadind;
                    loader.Load(this);
                }
                else if(status != Status.Unload && distCur > distDestroy)
                {
                    DestroyPrefab();
                }
            }
        }

        protected  GameObject goContent;
        /// <summary>
        /// Calling this again keeps the existing Content object, which sits at the cell origin.
        /// </summary>
        protected void CreateContent()
        {
            if (goContent != null)
            {
                return;
            }

            goContent = new GameObject("Content");
            goContent.transform.parent = transform;
            goContent.transform.localPosition = Vector3.zero;
        }

        public void SetDistance(float newdist)
        {
            // Example: newdist 500 gives 750 and 875, which become 562500 and 765625 after
            // squaring; ChechDistUpdate compares distCur against those squared values.
            distLoad = newdist * 1.5f;
            distDestroy = newdist * 1.75f;

            distLoad *= distLoad;
            distDestroy *= distDestroy;
        }

        private void FindCheckDalay(float dist)
        {
            // The delay grows with distance relative to distDestroy and never drops below
            // DelayCheckDistMin seconds. For example, distCur 1531250 against 765625 gives a 2
            // second wait.
            float _dist = dist / distDestroy;

            if (_dist < 1.0f)
            {
                _dist = 1.0f;
            }

            DelayCheckDist = _dist * DelayCheckDistMin;
        }

        public virtual IEnumerator LoadPrefab()
        {
            yield return null;
        }

        /// <summary>
        /// Status is reset so that the next in-range poll queues the cell again.
        /// </summary>
        public virtual void DestroyPrefab()
        {
            status = Status.Unload;
            GameObject.Destroy(goContent);
        }
    }
}
