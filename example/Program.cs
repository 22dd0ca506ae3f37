// Does the engine's part: builds a level, sends the engine's messages, prints what the scripts did.
using System.Collections.Generic;
using UnityEngine;

// Each object gets a Collider2D and keeps the default scale of 1, so the stub's physics treats it
// as a 1 by 1 box around its position.
GameObject Make(string name, float x, float y, string tag = "Untagged")
{
    var go = new GameObject(name) { tag = tag };
    go.transform.position = new Vector3(x, y, 0);
    go.AddComponent<Collider2D>();
    return go;
}

// Each message reaches every object before the next message starts, so all Awake calls finish
// before any Start.
void Send(params string[] messages)
{
    foreach (var message in messages)
    {
        foreach (var go in Object.FindObjectsOfType<GameObject>())
        {
            go.SendMessage(message);
        }
    }
}

var player = Make("player", 0, 0, "Player");
var body = player.GetComponent<Collider2D>();
var control = player.AddComponent<PlayerControl>();
player.AddComponent<Animator>();
var gun = new GameObject("gun");
gun.transform.parent = player.transform;
gun.AddComponent<AudioSource>();
var rocket = new GameObject("rocket");
rocket.AddComponent<Rocket>();
// The rocket object, with its Rocket and Rigidbody2D, is handed to the gun as its rocket; it also
// sits in the scene and receives every message.
gun.AddComponent<Gun>().rocket = rocket.AddComponent<Rigidbody2D>();

var door = Make("door", 4, 1);
door.AddComponent<SpriteRenderer>();
door.AddComponent<Rigidbody2D>();
var button = Make("button", 3, 0);
button.AddComponent<SpriteRenderer>();
var pressure = button.AddComponent<ButtonScript>();
pressure.door = door;
pressure.buttonOn = new Sprite();
pressure.buttonOff = new Sprite();
var checkpoint = Make("checkpoint", 6, 0);
checkpoint.AddComponent<CheckPointScript>().checkPointNumber = 1;

LayerMask.names.Add("Ground");
// Ground is the second name after Default, so NameToLayer gives 1 and the floor is on layer 1.
Make("floor", 10, -1).layer = LayerMask.NameToLayer("Ground");
var pig = Make("pig", 10, 0);
pig.AddComponent<Rigidbody2D>();
Make("frontCheck", 9.6f, 0).transform.parent = pig.transform;
Make("GroundCheck", 9.6f, -1).transform.parent = pig.transform;
pig.AddComponent<FirePigScript>().explosion = new GameObject("explosion");
var crate = Make("crate", 11, 0, "Burnable");

var spawner = new GameObject("spawner");
spawner.AddComponent<FruitSpawner>().typeOfFruit = new GameObject("fruit");
var end = Make("end", 20, 0);
end.AddComponent<Lv2EndScript>();
new GameObject("menu").AddComponent<MainMenuExit>();

// Keys are frame numbers; a frame with no entry, such as frames 7 to 11, only gets FixedUpdate and
// Update.
var events = new Dictionary<int, System.Action>
{
    [1] = () => Input.buttonsDown.Add("Fire1"),
    [2] = () => button.SendMessage("OnTriggerStay2D", body),
    [3] = () => button.SendMessage("OnTriggerExit2D", body),
    [4] = () => checkpoint.SendMessage("OnTriggerEnter2D", body),
    [5] = () => pig.SendMessage("OnCollisionEnter2D", new Collision2D { gameObject = crate }),
    [6] = () => Object.Destroy(spawner.transform.Find("fruit(Clone)").gameObject),
    [12] = () => end.SendMessage("OnTriggerEnter2D", body),
    [13] = () => Input.keysDown.Add(KeyCode.Escape),
};

Send("Awake", "Start");
// Each frame adds half a second, so frame 1 runs at 0.5 s and frame 12 at 6 s.
Time.deltaTime = 0.5f;
// Only Application.Quit ends the loop; frame 13 presses Escape, which the tests show MainMenuExit
// answers with Quit.
for (int frame = 1; !Application.hasQuit; frame++)
{
    Time.time += Time.deltaTime;
    // Clearing the sets first makes a press added by an event last for that one frame only.
    Input.buttonsDown.Clear();
    Input.keysDown.Clear();
    if (events.ContainsKey(frame))
    {
        events[frame]();
    }
    Send("FixedUpdate", "Update");
    System.Console.WriteLine($"frame {frame}: rocket vx {Object.FindObjectsOfType<Rocket>()[^1].rigidbody2D.velocity.x}, "
        + $"door {(door.GetComponent<Renderer>().enabled ? "shown" : "hidden")}, checkpoint {control.cpNumber}, "
        + $"pig {(pig == null ? "gone" : "there")}, fruit {spawner.transform.Find("fruit(Clone)") != null}, level {Application.loadedLevel}");
}
