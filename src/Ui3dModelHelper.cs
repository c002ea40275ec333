/*
 * Polls each frame for a left mouse release and hit-tests it against every registered model's
 * target. The hit test rotates both the mouse's world point and the object's position by the
 * inverse of the camera's yaw. It then compares only x and y against half the mesh's scaled
 * bounds. A hit records the object, sets isClickOn and runs the model's OnClick callback.
 */
using UnityEngine;
using System.Collections.Generic;

public class Ui3dModelHelper : MonoBehaviour
{

    public GameObject curClickObjl;

    public bool isClickOn = false;

    protected Matrix4x4? _transformMatrix = null;
	
    void Start()
    {
    }

	// Update is called once per frame
	void Update ()
    {
        DispachEvent();
	}

    public void DispachEvent()
    {
        if ((Input.GetMouseButtonUp(0)))
        {
            var comInsert = Ui3dEventManager.Instance().DicHandler;
            if (comInsert == null || comInsert.Count == 0) return;
            // A copy is walked, so a callback may register or clear models during dispatch.
            foreach (KeyValuePair<Ui3dModel, Dictionary<string, Ui3dEventItem>> kvp in new List<KeyValuePair<Ui3dModel, Dictionary<string, Ui3dEventItem>>>(comInsert))
            {
                Ui3dEventCallback callback = null;
                Ui3dEventItem insert = kvp.Value["OnClick"];
                if (insert != null)
                    callback = insert.Callback;

                onKeyUp(kvp.Key.Target, callback);

                
            } 
        }
    }

    public void onKeyUp(GameObject obj, Ui3dEventCallback callback = null)
    {
        Vector3 v3Screen = Camera.main.WorldToScreenPoint(obj.transform.position);
        // The mouse point takes the object's screen depth, so ScreenToWorldPoint lands at the same
        // camera distance as the object.
        Vector3 v3Mouse = new Vector3(Input.mousePosition.x, Input.mousePosition.y, v3Screen.z);
        Vector3 vEulers = new Vector3(0, -Camera.main.gameObject.transform.rotation.eulerAngles.y, 0);

        Quaternion quaternion = Quaternion.Euler(vEulers);

        Vector3 vPosition3d = Camera.main.ScreenToWorldPoint(v3Mouse);

        vPosition3d = quaternion * vPosition3d;
        Vector3 v3Pos = quaternion * obj.transform.position;

        MeshFilter meshFilter = obj.GetComponent<MeshFilter>();
        if (meshFilter != null)
        {
            // Size is the mesh-local bounds times the lossy scale. For example, bounds 1 and scale
            // 2 give width 2, so a hit needs the mouse within 1 unit of the centre on x. An object
            // without a MeshFilter never registers a hit.
            float sizeX = meshFilter.mesh.bounds.size.x * obj.transform.lossyScale.x;
            float sizeY = meshFilter.mesh.bounds.size.y * obj.transform.lossyScale.y;
            float sizeZ = meshFilter.mesh.bounds.size.z * obj.transform.lossyScale.z;
            Vector3 v3size = quaternion * new Vector3(sizeX, sizeY, sizeZ);
            if (vPosition3d.x <= v3Pos.x + Mathf.Abs(v3size.x / 2) && vPosition3d.x >= v3Pos.x - Mathf.Abs(v3size.x / 2)
            && vPosition3d.y <= v3Pos.y + Mathf.Abs(v3size.y / 2) && vPosition3d.y >= v3Pos.y - Mathf.Abs(v3size.y / 2))
            {
                curClickObjl = obj;
                isClickOn = true;
                if (callback != null)
                {
                    callback();
                }
            }

        }

    }
}
