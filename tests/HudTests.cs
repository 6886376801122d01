/*
 * Checks HUD and cutscene scripts, and a stored-block deflate encoder, directly through their
 * fields and messages. Most tests change a public field on a script, advance the clock with "wait"
 * and check the text, colour, animation or position the script drives. The encoder test passes its
 * output to a DeflateStream to prove it decodes back to the input.
 */
using System.IO;
using System.IO.Compression;
using System.Linq;
using SWS;
using Unity.IO.Compression;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class HudTests : GameTest
{
    /// <summary>
    /// Unlike the gameplay tests' Play, this loads the scene directly, with no menu, no energy
    /// set-up and no OK press. It only waits out the loading screen.
    /// </summary>
    void Play(int level, bool halloween = false)
    {
        PlayerPrefs.SetInt(halloween ? MyGameConstants.currentLevelPrefHalloween : MyGameConstants.currentLevelPref, level);
        Load(halloween ? "GamePlay Halloween" : "GamePlay");
        Run("wait 2.1");
    }

    [Fact]
    public void Timer_CountsDownTurnsRedAndFailsAtZero()
    {
        Play(1);
        TimeScript timer = Get<TimeScript>("Level 1/Timer");
        Text text = Get<Text>("Canvas/HUD/Timer");
        // After the load and the 2.1 s wait the clock reads 04:58.
        Assert.Equal("04:58", text.text);
        // From 31, one second later the clock shows "00:30" in white. With mm_ss off it shows bare
        // seconds, and at 29 the text is red, so red starts below 30.
        timer.TimerVal = 31;
        Run("wait 1");
        Assert.Equal("00:30", text.text);
        Assert.Equal(Color.white, text.color);
        timer.mm_ss = false;
        Run("wait 1");
        Assert.Equal("29", text.text);
        Assert.Equal(Color.red, text.color);
        Assert.False(Shown("Canvas/Level Fail"));
        // Counting down from 1 to zero fails the level.
        timer.TimerVal = 1;
        Run("wait 1");
        Assert.True(Shown("Canvas/Level Fail"));
    }

    [Fact]
    public void GrenadeCount_FollowsItsWeaponsAmmo()
    {
        Play(1);
        Text count = Get<Text>("Level 1/MainFPS/Player/Grenades");
        Assert.Equal("3", count.text);
        // The grenade label mirrors weapon 0's ammo and picks up the change within one second.
        Get<WeaponBehavior>("Level 1/MainFPS/Player/Weapons/Weapon 0").ammo = 5;
        Run("wait 1");
        Assert.Equal("5", count.text);
    }

    [Fact]
    public void Skeleton_ShowsThePartsUpToTheLevelAndAnimatesTheNewest()
    {
        Play(3, halloween: true);
        // Halloween level 3 shows part 3 but not part 4. Only the newest part animates, and its
        // glow does not.
        Assert.True(Shown("Canvas/HUD/Skeleton/Part 3"));
        Assert.False(Shown("Canvas/HUD/Skeleton/Part 4"));
        Assert.True(Get<Animation>("Canvas/HUD/Skeleton/Part 3").isPlaying);
        Assert.False(Get<Animation>("Canvas/HUD/Skeleton/Part 2").isPlaying);
        Assert.False(Get<Animation>("Canvas/HUD/Skeleton/Part 3/Glow").isPlaying);
        Play(10, halloween: true);
        // The glow animation plays on part 10 at level 10.
        Assert.True(Get<Animation>("Canvas/HUD/Skeleton/Part 10/Glow").isPlaying);
    }

    [Fact]
    public void Story_KnownTextsAreTranslatedOthersTypedAsGiven()
    {
        Load("MainMenu");
        // After 1.05 s only the first character has been typed; skipIt fills in the whole known
        // text.
        Run("send Canvas/Story SetActive true", "wait 1.05");
        Text story = Get<Text>("Canvas/Story/Text");
        Assert.Equal("跳", story.text);
        Run("send Canvas/Story/Text skipIt", "wait 0.1");
        Assert.Equal("跳伞到未知的岛上，在那里生存的斗争开始了。利用地图、掠夺、生存和射击来探索战场，以打败你的对手", story.text);
        // The Halloween story is skipped before any wait and still ends on its full text.
        Run("send \"Canvas/Story Halloween\" SetActive true", "send \"Canvas/Story Halloween/Text\" skipIt", "wait 1.05");
        Assert.Equal("它的生存与邪恶力量的战斗与使命完成的骷髅古代魔鬼的复活！", Get<Text>("Canvas/Story Halloween/Text").text);

        Run("send Canvas/Story SetActive false");
        // The story is switched off first so that turning it on again restarts typing with the new
        // string. A text that is not in the known list is typed as given.
        Get<LetterTyping>("Canvas/Story/Text").GameStoryString = "Hold on";
        Run("send Canvas/Story SetActive true", "wait 1.1");
        // After 1.1 s, 1 to 6 characters are typed. xUnit's StartsWith takes the expected prefix
        // first, so this checks that the typed text is a prefix of "Hold on".
        Assert.InRange(story.text.Length, 1, 6);
        Assert.StartsWith(story.text, "Hold on");
        Run("wait 1");
        Assert.Equal("Hold on", story.text);
        Assert.True(Shown("Canvas/Story/OK"));
    }

    [Fact]
    public void CameraOnSpline_WaitsForUpThenMoves()
    {
        Play(6);
        // The "screen" command writes the on-screen GUI text to the log, which Log() then reads.
        Run("wait 0.1", "screen");
        Assert.Contains("GUI: Welcome to this customized input example", Log());
        Transform plane = Engine.Find("Level 6/Cut Scene/Plane").transform;
        Run("wait 1");
        // The plane stays at height 0 until UpArrow is pressed, then reaches 4 to 6 within a
        // second and the welcome text goes.
        Assert.Equal(0f, plane.position.y);
        Run("key UpArrow", "wait 1", "screen");
        Assert.InRange(plane.position.y, 4f, 6f);
        Assert.DoesNotContain("GUI: Welcome", Log());
        // ShowInformation replaces the GUI message. After 20 s the plane has reached z 40.
        Run("send \"Level 6/Cut Scene/Plane\" ShowInformation Landed", "wait 20", "screen");
        Assert.Equal(40f, plane.position.z);
        Assert.Contains("GUI: Landed", Log());
    }

    [Fact]
    public void GroundTrigger_InvokesAsSetAndPushesWalkers()
    {
        Play(6);
        EventCollisionTrigger ground = Get<EventCollisionTrigger>("Level 6/Land Scene/Ground");
        // With onTrigger off, a trigger entry is ignored and only a collision message fires the
        // landing event.
        ground.onTrigger = false;
        Run("trigger \"Level 6/Land Scene/Ground\" \"Level 6/MainFPS/Player\"");
        Assert.False(Shown("Canvas/Objectives"));
        ground.SendMessage("OnCollisionEnter", new Collision());
        Assert.True(Shown("Canvas/Objectives"));
        Assert.False(Shown("Level 6/Land Scene"));

        Run("send GamePlay Ok_dailoug_pressed", "wait 1");
        GameObject enemy = Engine.Find("Level 6/Enemies/Enemy 1");
        float z = enemy.transform.position.z;
        // The enemy walks past z 1 once the fight starts.
        Assert.True(z > 1);
        // ApplyForce(10) hands the enemy to physics: its navigation agent is turned off, its
        // collider becomes solid and its rigidbody moves. Its position one second later still
        // matches the value read before the push.
        ground.ApplyForce(10);
        Run("wait 1");
        Assert.Equal(z, enemy.transform.position.z);
        Assert.False(enemy.GetComponent<UnityEngine.AI.NavMeshAgent>().enabled);
        Assert.False(enemy.GetComponent<BoxCollider>().isTrigger);
        Assert.True(enemy.GetComponent<Rigidbody>().velocity.magnitude > 0);
    }

    /// <summary>
    /// Decompresses the first length bytes of data as raw deflate and returns the bytes.
    /// </summary>
    static byte[] Inflate(byte[] data, int length)
    {
        using (DeflateStream inflate = new DeflateStream(new MemoryStream(data, 0, length), CompressionMode.Decompress))
        using (MemoryStream result = new MemoryStream())
        {
            inflate.CopyTo(result);
            return result.ToArray();
        }
    }

    [Fact]
    public void StoredBlocks_InflateBackToTheInput()
    {
        // 70000 bytes is more than one stored block takes in a single call here.
        byte[] data = Enumerable.Range(0, 70000).Select(i => (byte)(i * 7)).ToArray();
        DeflateInput input = new DeflateInput { Buffer = data, StartIndex = 0, Count = data.Length };
        byte[] buffer = new byte[80000];
        OutputBuffer output = new OutputBuffer(buffer);
        CopyEncoder encoder = new CopyEncoder();
        // The first, non-final call consumes 65531 bytes and leaves 70000 − 65531 = 4469 for the
        // next.
        encoder.GetBlock(input, output, false);
        Assert.Equal(65531, input.StartIndex);
        Assert.Equal(70000 - 65531, input.Count);
        // The final call takes the rest, and the written bytes inflate back to all 70000.
        encoder.GetBlock(input, output, true);
        Assert.Equal(0, input.Count);
        Assert.Equal(data, Inflate(buffer, buffer.Length - output.FreeBytes));

        // A stored block costs 5 bytes before its data: one byte holding the block bits, then the
        // 16-bit length and its complement. So 20 bytes of output fit 15 bytes of data, leaving no
        // free bytes.
        byte[] small = new byte[20];
        output = new OutputBuffer(small);
        input = new DeflateInput { Buffer = data, StartIndex = 0, Count = 100 };
        encoder.GetBlock(input, output, false);
        Assert.Equal(15, input.StartIndex);
        Assert.Equal(0, output.FreeBytes);
        output = new OutputBuffer(small);
        // A final block with no input writes only its 5-byte header, which inflates to nothing.
        encoder.GetBlock(null, output, true);
        Assert.Equal(new byte[0], Inflate(small, 5));
    }
}
