using UnityEngine;
using Xunit;

// The stand-in's scene is static: the tests stay in this one class, so none runs beside another.
public class ScriptTests
{
    /// <summary>
    /// xUnit builds a new instance for each test, so this runs before every test; the array is
    /// taken before any Destroy removes objects from the list.
    /// </summary>
    public ScriptTests()
    {
        foreach (var go in Object.FindObjectsOfType<GameObject>())
        {
            Object.Destroy(go);
        }
    }

    /// <summary>
    /// The tag doubles as the name, and the collider is returned so it can be passed straight into
    /// trigger messages.
    /// </summary>
    static Collider2D Body(string tag, float x = 0, float y = 0)
    {
        var go = new GameObject(tag) { tag = tag };
        go.transform.position = new Vector3(x, y, 0);
        return go.AddComponent<Collider2D>();
    }

    [Fact]
    public void ButtonHidesItsDoorWhileThePlayerStaysOnIt()
    {
        var door = Body("Door");
        door.gameObject.AddComponent<Renderer>();
        door.gameObject.AddComponent<Rigidbody2D>();
        var button = new GameObject("button");
        var sprite = button.AddComponent<SpriteRenderer>();
        var script = button.AddComponent<ButtonScript>();
        script.door = door.gameObject;
        script.buttonOn = new Sprite();
        script.buttonOff = new Sprite();
        var player = Body("Player");
        // Each message is followed by an Update, so the asserts see the state after a whole frame.
        void Send(string message, Collider2D col)
        {
            button.SendMessage(message, col);
            button.SendMessage("Update");
        }

        // An Enemy on the button changes nothing: the door stays enabled and no sprite is set.
        Send("OnTriggerStay2D", Body("Enemy"));
        Assert.True(door.enabled && sprite.sprite == null);
        Send("OnTriggerStay2D", player);
        Assert.False(door.enabled || door.renderer.enabled || sprite.sprite != script.buttonOn);
        // A hidden door has no gravity, and it gets its scale of 1 back when the player leaves.
        Assert.Equal(0, door.rigidbody2D.gravityScale);
        Send("OnTriggerExit2D", player);
        Assert.True(door.enabled && door.renderer.enabled && sprite.sprite == script.buttonOff);
        Assert.Equal(1, door.rigidbody2D.gravityScale);
    }

    [Fact]
    public void FruitSpawnerRespawnsTimeDelayAfterTheFruitIsGone()
    {
        var spawner = new GameObject("spawner");
        spawner.AddComponent<FruitSpawner>().typeOfFruit = new GameObject("fruit");
        spawner.SendMessage("Start");
        Object.Destroy(spawner.transform.Find("fruit(Clone)").gameObject);
        Time.deltaTime = 0.5f;
        // At 0.5 s per frame, six frames add up to 3 s, and the clone is expected back only on the
        // sixth.
        for (int frame = 1; frame <= 6; frame++)
        {
            spawner.SendMessage("Update");
            Assert.Equal(frame == 6, spawner.transform.Find("fruit(Clone)") != null);
        }
    }

    [Fact]
    public void PlayerEnteringTheLevel2EndLoadsLevel3AndEscapeQuits()
    {
        var level = new GameObject("level");
        level.AddComponent<Lv2EndScript>();
        level.AddComponent<MainMenuExit>();
        level.SendMessage("OnTriggerEnter2D", Body("Player"));
        Assert.Equal(3, Application.loadedLevel);
        Input.keysDown.Add(KeyCode.Escape);
        level.SendMessage("Update");
        Assert.True(Application.hasQuit);
    }

    [Fact]
    public void OnlyAHigherCheckpointIsSaved()
    {
        var player = Body("Player");
        var control = player.gameObject.AddComponent<PlayerControl>();
        // Checkpoint 2 is entered first and then checkpoint 1, so the lower, later one must leave
        // both the number and the position of checkpoint 2.
        for (int number = 2; number >= 1; number--)
        {
            var checkPoint = Body("CheckPoint", number, 1).gameObject;
            checkPoint.AddComponent<CheckPointScript>().checkPointNumber = number;
            checkPoint.SendMessage("OnTriggerEnter2D", player);
        }
        Assert.Equal(2, control.cpNumber);
        Assert.Equal(new Vector3(2, 1, 0), control.checkPoint);
    }

    static FirePigScript Pig()
    {
        // The checks sit one unit ahead of the pig, at (-1, 0) and (-1, -2).
        var pig = Body("Enemy").gameObject;
        pig.AddComponent<Rigidbody2D>();
        Body("frontCheck", -1, 0).transform.parent = pig.transform;
        Body("GroundCheck", -1, -2).transform.parent = pig.transform;
        var script = pig.AddComponent<FirePigScript>();
        script.explosion = new GameObject("explosion");
        pig.SendMessage("Start");
        return script;
    }

    [Fact]
    public void FirePigTurnsWhereNoGroundIsAheadAndExplodesOnThePlayerOrWhenSwapped()
    {
        var pig = Pig();
        LayerMask.names.Add("Ground");
        // The ground box spans -1.5 to -0.5 on both axes, so it lies between the two checks.
        var ground = Body("Ground", -1, -1);
        ground.gameObject.layer = LayerMask.NameToLayer("Ground");
        pig.gameObject.SendMessage("FixedUpdate");
        Assert.Equal(new Vector2(-40, 0), pig.rigidbody2D.velocity);
        // A disabled collider drops out of every Physics2D query, so the pig finds no ground and
        // its velocity flips from -40 to 40.
        ground.enabled = false;
        pig.gameObject.SendMessage("FixedUpdate");
        Assert.Equal(new Vector2(40, 0), pig.rigidbody2D.velocity);

        // These 1 by 1 boxes start 1.9 and 2.1 from the pig's origin; only the nearer one is
        // expected to burn.
        var near = Body("Burnable", 2.4f, 0);
        var far = Body("Burnable", 2.6f, 0);
        var player = Body("Player");
        var control = player.gameObject.AddComponent<PlayerControl>();
        pig.gameObject.SendMessage("OnTriggerEnter2D", player);
        Assert.True(control.isDead && pig == null && near == null && far != null);

        // A new pig marked as swapped must blow up on its next Update without touching anything.
        pig = Pig();
        pig.swapped = true;
        pig.gameObject.SendMessage("Update");
        Assert.True(pig == null);
    }

    [Fact]
    public void GunFiresTheRocketTheWayThePlayerFaces()
    {
        var player = new GameObject("player");
        var control = player.AddComponent<PlayerControl>();
        player.AddComponent<Animator>();
        var gun = new GameObject("gun").AddComponent<Gun>();
        gun.gameObject.AddComponent<AudioSource>();
        gun.transform.parent = player.transform;
        var prefab = new GameObject("rocket");
        gun.rocket = prefab.AddComponent<Rigidbody2D>();
        prefab.AddComponent<Rocket>();
        gun.gameObject.SendMessage("Awake");
        // Nothing clears the set inside the loop, so Fire1 counts as pressed in both passes.
        Input.buttonsDown.Add("Fire1");
        foreach (var facingRight in new[] { true, false })
        {
            control.facingRight = facingRight;
            gun.gameObject.SendMessage("Update");
            // Clones join the scene after the prefab, so the last Rocket found is the one just
            // fired.
            var rocket = Object.FindObjectsOfType<Rocket>()[^1];
            Assert.Same(control, rocket.player);
            Assert.Equal(new Vector2(facingRight ? 10 : -10, 0), rocket.rigidbody2D.velocity);
            Assert.Equal(facingRight ? 0 : 180, rocket.transform.rotation.eulerAngles.z);
        }
    }
}
