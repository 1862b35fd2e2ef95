/*
 * Moves the object named Player from keyboard input every frame. Held WASD keys add velocity
 * turned by the camera yaw that PlayerCameraHandler publishes, and Space adds upward velocity only
 * while in contact. Left Shift squashes the player's height, and falling too low teleports it
 * back.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Assets.Scripts
{
    public class PlayerMotionHandler : MonoBehaviour
    {
        GameObject player;
        [SerializeField] Rigidbody rb;
        [SerializeField] float speed = 0.2f;
        [SerializeField] float jumpHeight = 1f;
        /// <summary>
        /// Set true by any ongoing collision, not only with the floor, and false on leaving one.
        /// </summary>
        bool inGround = true;

        Vector2 rot = new Vector2();
        Dictionary<KeyCode, Action> actions = new();

        void Start()
        {
            player = GameObject.Find("Player");
            rb = player.GetComponent<Rigidbody>();

            //本当はもっといい方法があるけど、メソッド初期化するところでメソッドを呼ぶ方法が分からなかったから冗長になっている。
            addFunction(() => { rb.velocity += Rotate(new Vector3(-speed, 0, 0), rot); }, KeyCode.A);
            addFunction(() => { rb.velocity += Rotate(new Vector3(speed, 0, 0), rot); }, KeyCode.D);
            // Rotate uses only the yaw, so at rotation.y = 90 the forward push (0,0,speed) becomes
            // (speed,0,0).
            addFunction(() => { rb.velocity += Rotate(new Vector3(0, 0, speed), rot); }, KeyCode.W);
            addFunction(() => { rb.velocity += Rotate(new Vector3(0, 0, -speed), rot); }, KeyCode.S);
            // Holding Space jumps again only after OnCollisionStay restores inGround, because jump
            // clears it.
            addFunction(() => { if (inGround) jump(); }, KeyCode.Space);
        }

        void Update()
        {
            //カメラの角度を表示
            rot = PlayerCameraHandler.rotation;
            Debug.Log($"rotation : {rot}");

            //キー入力に応じてそれぞれの動作
            foreach (var i in actions)
            {
                // GetKey stays true for every frame a key is held, so velocity grows by speed each
                // frame with no time scaling.
                if (Input.GetKey(i.Key))
                {
                    i.Value();
                }
            }

            //左shiftを押している間しゃがみ状態になる
            if (Input.GetKey(KeyCode.LeftShift))
            {
                player.transform.localScale = new Vector3(1, 0.7f, 1);
            }
            else
            {
                player.transform.localScale = new Vector3(1, 1, 1);
            }

            //一定高度以下に到達したら初期位置に戻す
            if (player.transform.position.y <= -2f)
            {
                player.transform.position = new Vector3(0, 1, -6);
            }
        }

        void addFunction(Action act, KeyCode code)
        {
            // Dictionary.Add throws if the same key is registered twice.
            actions.Add(code, act);
        }

        void OnCollisionStay(Collision collision)
        {
            inGround = true;
        }
        void OnCollisionExit(Collision collision)
        {
            inGround = false;
        }

        void jump()
        {
            rb.velocity += new Vector3(0, jumpHeight, 0);
            inGround = false;
        }

        //移動ベクトルを回転
        Vector3 Rotate(Vector3 vec, Vector2 rotation) => Quaternion.Euler(new Vector3(0, rotation.y, 0)) * vec;
    }
}
