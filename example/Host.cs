using System;
using System.Linq;
using Assets.Scripts;
using UnityEngine;

// Plays the engine's part: builds the scene, feeds input, sends Start and Update, moves the player.
public static class Host
{
    public static void Main()
    {
        Load();
        while (Console.ReadLine() is string line)
        {
            Frame(line);
        }
    }

    public static void Load()
    {
        GameObject.scene.Clear();
        // A new play starts with the camera unturned.
        PlayerCameraHandler.rotation = new Vector2();
        var player = new GameObject("Player");
        player.transform.position = new Vector3(0, 1, -6);
        player.AddComponent<Rigidbody>();
        player.AddComponent<PlayerMotionHandler>();
        var camera = new GameObject("Camera");
        Camera.main = camera.AddComponent<Camera>();
        camera.AddComponent<PlayerCameraHandler>();
        // Where the camera would sit once turned by mouse x +90.
        new GameObject("Rock").AddComponent<SphereCollider>().transform.position = new Vector3(-2, 2.3f, -6);
        GameObject.scene.ForEach(o => o.SendMessage("Start"));
    }

    public static string Frame(string line)
    {
        var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        Input.mousePosition = new Vector3(float.Parse(words[0]), float.Parse(words[1]), 0);
        Input.keys = Enum.GetNames<KeyCode>().Intersect(words).Select(Enum.Parse<KeyCode>).ToHashSet();
        GameObject.scene.ForEach(o => o.SendMessage("Update"));

        var player = GameObject.Find("Player");
        var body = player.GetComponent<Rigidbody>();
        body.velocity += new Vector3(0, -9.81f * 0.02f, 0);
        var p = player.transform.position + body.velocity * 0.02f;
        // A 20 by 20 floor around the origin holds the player's centre at y = 1.
        var onFloor = MathF.Abs(p.x) <= 10 && MathF.Abs(p.z) <= 10 && p.y <= 1;
        if (onFloor)
        {
            p.y = 1;
            body.velocity.y = 0;
        }
        player.transform.position = p;
        player.SendMessage(onFloor ? "OnCollisionStay" : "OnCollisionExit", new Collision());

        var shown = $"player {p} velocity {body.velocity} scale {player.transform.localScale} camera {Camera.main.transform.position}";
        Console.WriteLine(shown);
        return shown;
    }
}
