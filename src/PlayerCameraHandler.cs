/*
 * Orbits the main camera around Player from mouse movement. Each frame's mouse delta adds pitch
 * and yaw, the offset (0,2,-3) is turned by the total angle, and the angles are stored in the
 * static rotation that PlayerMotionHandler reads.
 */
using UnityEngine;

public class PlayerCameraHandler : MonoBehaviour
{
    Camera cam;
    static public Vector2 rotation;
    Vector3 mouseOld;
    void Start()
    {
        Cursor.visible = false;
    }
    void Update()
    {
        cam = Camera.main;
        var dif = Input.mousePosition - mouseOld;
        var camRotation = Quaternion.Euler(dif.y, dif.x, 0);
        if (cam != null)
        {
            camRotation.eulerAngles += new Vector3(rotation.x, rotation.y, 0);

            var player = GameObject.Find("Player").transform.position;
            var offset = new Vector3(0, 2, -3);
            var direction = camRotation * offset;
            var position = direction + player;

            // Moves the camera in to the first hit that is not the player, keeping it in front of
            // walls.
            if (Physics.Raycast(player, direction, out RaycastHit hit, direction.magnitude)
                && hit.rigidbody != GameObject.Find("Player").GetComponent<Rigidbody>())
            {
                position = hit.point;
            }
            cam.transform.position = position;
            rotation = new Vector2(camRotation.eulerAngles.x, camRotation.eulerAngles.y);
            //カメラの向きをplayerに向ける
            cam.transform.LookAt(player);
        }

        mouseOld = Input.mousePosition;
    }
}
