/*
 * Base building piece with two modes. MyInit puts it in preview mode: a BuildBlockMoving component
 * calls ChecksCanBuild every physics step and tints it green or red. LoadObject puts it in placed
 * mode, restored from a BuildingTemplate. Subclasses override GetCellPos to snap next to
 * clickObject (the block it attaches to) and set isInvalidPos, and override Checks with rules
 * built on the raycast helpers CheckDown, CheckBack and CheckCollision.
 */
namespace Survival.Building
{
    using UnityEngine;

    public class BuildBlock : UniqueObject
    {
        public bool autorotat = true;
        public byte buildType;

        /// <summary>
        /// Set by GetCellPos; while true, ChecksCanBuild fails without running Checks.
        /// </summary>
        public bool isInvalidPos = true;
        /// <summary>
        /// -1 in preview until SetClickObj; in placed mode it is loaded from the template's
        /// childId.
        /// </summary>
        private int clickObjectId;

        private Vector3 _blockSize;
        private BuildBlock _clickObject;

        public bool canBuild;
        private bool collFlag;
        private bool isSelect;

        private BuildBlockMoving Moving;

        public Vector3 blockSize
        {
            get
            {
                // Zero counts as unset, so the size is read lazily from the BoxCollider's local
                // size, without scale.
                if (_blockSize == Vector3.zero)
                {
                    BoxCollider collider = GetComponent<BoxCollider>();
                    _blockSize = collider.size;
                }
                return _blockSize;
            }
            set
            {
                _blockSize = value;
            }
        }

        public BuildBlock clickObject
        {
            get
            {
                // Looked up by id on first use, and again whenever Unity reports the cached block
                // as destroyed.
                if (_clickObject == null)
                {
                    _clickObject = SpawnBuildingController.instance.GetBuildBlock(clickObjectId);
                }
                return _clickObject;
            }
            set
            {
                _clickObject = value;
            }
        }

        public void LoadObject(byte type, string name, BuildingTemplate buildTemp)
        {
            SetMoving(false);
            isInvalidPos = false;
            canBuild = true;

            buildType = type;
            this.name = name;
            uniqueId = buildTemp.buildingUniqueId;
            clickObjectId = buildTemp.childId;
            typeId = buildTemp.buildingId;

            // Placed blocks get their solid colliders back, and DestroyObjectAction then switches
            // triggers off.
            SetColliderEnable(true);

            Select(false);
            DestroyObjectAction();
        }

        public void MyInit(byte type, string name, int id)
        {
            SetMoving(true);
            isInvalidPos = true;
            buildType = type;
            this.name = name;
            uniqueId = id;
            clickObjectId = -1;

            // Disabled colliders are not hit by raycasts, so the preview's own solid child
            // colliders stay out of its checks.
            SetColliderEnable(false);
            SetCanBuild(false);
            ChecksCanBuild();
        }

        public void SetClickObj(BuildBlock clickObj)
        {
            clickObjectId = clickObj.uniqueId;
            clickObject = clickObj;
        }

        public void SetCanBuild(bool flag)
        {
            canBuild = flag;

            if (flag)
            {
                SetMaterialColor(Color.green);
            }
            else
            {
                SetMaterialColor(Color.red);
            }
        }

        /// <summary>
        /// A true argument first highlights the block blue; a second true while selected asks
        /// MyPlayer to despawn it by uniqueId. A false argument clears the highlight and, if still
        /// in preview, finalises it as placed.
        /// </summary>
        public void Select(bool flag)
        {
            if (flag)
            {
                if (isSelect)
                {
                    MyPlayer.instance.BuildingDespawn(uniqueId);
                }
                else
                {
                    isSelect = true;
                    SetMaterialColor(Color.blue);
                }
            }
            else
            {
                isSelect = false;
                SetMaterialColor(Color.white);
                SetColliderEnable(true);

                if (Moving != null)
                {
                    SetMoving(false);
                    DestroyObjectAction();
                }
            }
        }

        public void BuildObject()
        {
            if (!canBuild)
            {
                Destroy(gameObject);
            }
        }

        private void SetMaterialColor(Color color)
        {
            Renderer[] renderers = transform.GetComponentsInChildren<Renderer>();
            foreach (Renderer renderer in renderers)
            {
                // Renderer.material gives each renderer its own material instance, so the tint
                // affects only this block.
                renderer.material.SetColor("_Color", color);
            }
        }

        /// <summary>
        /// Runs once a block is placed: triggers go off and any FireObject is lit.
        /// </summary>
        protected virtual void DestroyObjectAction()
        {
            SetTriggerEnable(false);

            FireObject fireObj = GetComponent<FireObject>();
            if (fireObj)
                fireObj.SetFireActive(true);
        }

        protected virtual bool Checks()
        {
            return true;
        }

        public virtual Vector3 GetCellPos(Vector3 Pos)
        {
            isInvalidPos = false;
            return Pos;
        }

        /// <summary>
        /// Reduces a direction to a unit vector on its dominant axis, e.g. (0.3,-0.9,0.2) gives
        /// (0,-1,0). Ties fall to the z branch: (0.5,0,0.5) gives (0,0,1), and (0.7,0.7,0) gives
        /// the zero vector.
        /// </summary>
        public virtual Vector3 FindMaxValue(Vector3 newPos)
        {
            if (Mathf.Abs(newPos.x) > Mathf.Abs(newPos.y) && Mathf.Abs(newPos.x) > Mathf.Abs(newPos.z))
            {
                newPos.x = newPos.x / Mathf.Abs(newPos.x);
                newPos.y = newPos.z = 0;
            }
            else
                if (Mathf.Abs(newPos.y) > Mathf.Abs(newPos.x) && Mathf.Abs(newPos.y) > Mathf.Abs(newPos.z))
            {
                newPos.y = newPos.y / Mathf.Abs(newPos.y);
                newPos.x = newPos.z = 0;
            }
            else
            {
                if (newPos.z != 0)
                    newPos.z = newPos.z / Mathf.Abs(newPos.z);
                newPos.x = newPos.y = 0;
            }
            return newPos;
        }

        public virtual void SetColliderEnable(bool flag)
        {
            Collider[] collider = GetComponentsInChildren<Collider>();
            foreach (Collider col in collider)
            {
                if (!col.isTrigger)
                    col.enabled = flag;
            }
        }

        public virtual void SetTriggerEnable(bool flag)
        {
            Collider[] collider = GetComponentsInChildren<Collider>();
            foreach (Collider col in collider)
            {
                if (col.isTrigger)
                    col.enabled = flag;
            }
        }

        /// <summary>
        /// Destroying the component ends the per-step checks; enabling adds it only once and points
        /// it at this block.
        /// </summary>
        public void SetMoving(bool value)
        {
            if (!value)
            {
                if (Moving != null)
                {
                    GameObject.Destroy(Moving);
                }
            }
            else
            {
                if (Moving == null)
                {
                    Moving = gameObject.AddComponent<BuildBlockMoving>();
                }
                Moving.buildBlock = this;
            }
        }

        public void ChecksCanBuild()
        {
            // && skips Checks, and its raycasts, while the position is invalid.
            bool flag = isInvalidPos == false;
            flag = flag && Checks();

            SetCanBuild(flag);
        }

        public int CheckDown(string[] nonColName)
        {
            Vector3 StartPos = transform.position;
            // The ray starts one block height above the pivot and runs 1.5 heights down. With
            // height 2 it goes from y+2 to y-1, reaching half a height below the base.
            StartPos.y += blockSize.y;

            float lnght = blockSize.y * 1.5f;

            return CheckSide(StartPos, -transform.up, lnght, nonColName);
        }

        public int CheckBack(string[] nonColName)
        {
            float lnght = blockSize.z;
            Vector3 StartPos = transform.position;
            // Starts half a depth in front and casts the full depth backward, so the ray spans the
            // block through its pivot.
            StartPos += transform.forward * (lnght / 2f);

            return CheckSide(StartPos, -transform.forward, lnght, nonColName);
        }

        /// <summary>
        /// Returns -1 if any hit on another object has a name containing an excluded substring,
        /// even when other hits came first; 1 if only other hits; 0 if nothing was hit. Only the
        /// root object is excluded, so colliders on children count.
        /// </summary>
        private int CheckSide(Vector3 StartPos, Vector3 StartDir, float lnght, string[] nonColName)
        {
            int check = 0;

            Debug.DrawLine(StartPos, StartPos + StartDir * lnght, Color.green);

            Ray ray = new Ray(StartPos, StartDir);
            RaycastHit[] hits = Physics.RaycastAll(ray, lnght);

            foreach (RaycastHit hit in hits)
            {
                if (!hit.collider.gameObject.Equals(gameObject))
                {
                    bool cur = false;

                    string name = hit.collider.name;
                    foreach (string colName in nonColName)
                    {
                        if (name.Contains(colName))
                        {
                            cur = true;
                            break;
                        }
                    }

                    if (cur)
                        return -1;

                    check = 1;
                }
            }

            return check;
        }

        public bool CheckCollision()
        {
            float scale = 0.8f;
            // Rotating the size can make components negative, which flips the direction the grid
            // steps in.
            Vector3 cubeSize = transform.rotation * blockSize * scale;
            Vector3 cenPos = cubeSize / 2;

            const int bsizeX = 5;
            // Casts a 5x5 grid of lines along z across 80% of the block. With x size 4, the scaled
            // width is 3.2 and the step 0.64, so offsets run -1.6, -0.96, -0.32, 0.32, 0.96 from
            // the centre.
            float sizeX = cubeSize.x / (float)bsizeX;
            const int bsizeY = 5;
            float sizeY = cubeSize.y / (float)bsizeY;

            Vector3 StartPoint, EndPoint;
            Vector3 pos = transform.position;
            pos.y += blockSize.y / 2f;

            for (int x = 0; x < bsizeX; x++)
            {
                StartPoint.x = EndPoint.x = pos.x - cenPos.x + x * sizeX;

                for (int y = 0; y < bsizeY; y++)
                {
                    StartPoint.y = EndPoint.y = pos.y - cenPos.y + y * sizeY;

                    StartPoint.z = pos.z - cenPos.z;
                    EndPoint.z = pos.z + cenPos.z;

                    if (CheckCollisionLine(StartPoint, EndPoint))
                        return true;
                }
            }

            return false;
        }

        private bool CheckCollisionLine(Vector3 StartPoint, Vector3 EndPoint)
        {
            Debug.DrawLine(StartPoint, EndPoint, Color.white);

            float distance = Vector3.Distance(StartPoint, EndPoint);
            Ray ray = new Ray(StartPoint, EndPoint - StartPoint);
            RaycastHit[] hits = Physics.RaycastAll(ray, distance);

            // Matching is by substring in either the collider's name or its tag.
            string[] NotBuildOn = new string[]{ "House", "Animal", "StaticResource", "Palm", "Rock", "Bush", "Sand", "Iron" };

            foreach (RaycastHit hit in hits)
            {
                if (!hit.collider.gameObject.Equals(gameObject))
                {
                    string name = hit.collider.name;
                    string tag = hit.collider.tag;
                    foreach (string colName in NotBuildOn)
                    {
                        if (name.Contains(colName) || tag.Contains(colName))
                        {
                            return true;
                        }
                    }
                }
            }

            return false;
        }

        public int GetClickObjectId()
        {
            return clickObjectId;
        }

        public Vector3 GetPosition()
        {
            // Type-1 blocks report the position of the block they hang from, following the chain;
            // with no clickObject they return the zero vector.
            if (buildType != 1)
                return transform.position;

            if (clickObject)
                return clickObject.GetPosition();

            else
                return Vector3.zero;
        }

        public Vector3 GetRealPosition()
        {
            return transform.position;
        }

        public Quaternion GetRotation()
        {
            return transform.rotation;
        }

        public string GetName()
        {
            return Localization.GetText("#GameIcon" + name + "Info");
        }
    }
}
