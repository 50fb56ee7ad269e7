/*
 * Drives the game through the stub engine loop and checks three things: that world-map animations
 * stay inside the ranges their components declare, that a one-shot effect borrows the shared
 * StarShine actor while a looping one owns its own copy, and that DataManager files round-trip on
 * disk. Each animation test first launches the game, restarts it and runs the same script again,
 * then finds components with FindObjectOfType. The data test works inside a fresh temporary folder
 * that it makes the current directory, so the relative Assets paths land there. It puts back the
 * directory and Console.Error in finally.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// The world map's animations after OnPlay, the shared effect actors, and DataManager's
/// files.
/// </summary>
public class AnimationTests
{
    [Fact]
    public void WorldMapAnimationsStayWhereTheirFilesSayAfterOnPlay()
    {
        WorldMap();
        Spring spring = UnityEngine.Object.FindObjectOfType<Spring>();
        Jump jump = spring.GetComponent<Jump>();
        Rocking rocking = UnityEngine.Object.FindObjectOfType<Rocking>();
        Reverse reverse = UnityEngine.Object.FindObjectOfType<Reverse>();
        Rotate rotate = UnityEngine.Object.FindObjectOfType<Rotate>();
        Follow follow = UnityEngine.Object.FindObjectOfType<Follow>();
        // This is the first tweener of the looping effect's actor; its x scale is expected to
        // pulse between 0.8 and 1.2.
        Transform star = UnityEngine.Object.FindObjectOfType<EffectActpr>().AnimationActor.Tweeners[0].transform;
        AnimationManager.Instance.OnPlay();
        // The jump's resting local height is taken to be 0. Heights must span 0 to UpMove and be
        // back at 0 on the last of the 240 frames.
        float startY = 0f;
        float startZ = rotate.transform.localEulerAngles.z;
        int frames = 240;
        List<float> scales = new List<float>(), heights = new List<float>(), tilts = new List<float>(), flips = new List<float>(), stars = new List<float>();
        Vector3 truck = follow.FollowObj.transform.position;
        int followed = 0;
        // Starting at -1 means the first frame never matches. A flip angle is recorded only when y
        // holds the same value for two frames in a row; for example, y values of 0, 0, 180 record
        // one 0 at the second frame.
        float flip = -1f;
        for (int i = 0; i < frames; i++)
        {
            EngineLoop.RunFrame();
            scales.Add(spring.transform.localScale.y);
            stars.Add(star.localScale.x);
            heights.Add(jump.transform.localPosition.y);
            // DeltaAngle turns a tilt of 350 into -10, so tilts compare with signed minimum and
            // maximum values.
            tilts.Add(Mathf.DeltaAngle(0f, rocking.transform.localEulerAngles.z));
            if (reverse.transform.localEulerAngles.y == flip)
            {
                flips.Add(flip);
            }
            flip = reverse.transform.localEulerAngles.y;
            // On frames when the followed object did not move, the follower's position must equal
            // it exactly, because Assert.Equal compares fields one by one. More than 60 such
            // frames must occur.
            if (follow.FollowObj.transform.position == truck)
            {
                Assert.Equal(truck, follow.transform.position);
                followed++;
            }
            truck = follow.FollowObj.transform.position;
        }

        Spans(scales, spring.MinScale, spring.MaxScale);
        Spans(stars, 0.8f, 1.2f);
        Spans(heights, startY, startY + jump.UpMove);
        Assert.Equal(startY, heights.Last(), 3);
        Spans(tilts, rocking.RotateZ_Min, rocking.RotateZ_Max);
        Assert.All(flips, y => Assert.True(y == 0f || y == 180f));
        Assert.Contains(0f, flips);
        Assert.Contains(180f, flips);
        // The expected angle is the start plus Speed times the elapsed time, wrapped into [0,
        // 360). For example, a Speed of 30 with a deltaTime of 0.02 adds 144 degrees over 240
        // frames.
        Assert.Equal(Mathf.Repeat(startZ + rotate.Speed * frames * Time.deltaTime, 360f), rotate.transform.localEulerAngles.z, 2);
        Assert.True(followed > 60);
        Assert.Empty(EngineLoop.Exceptions);
    }

    /// <summary>
    /// A second launch, on the world map.
    /// </summary>
    static void WorldMap()
    {
        // Restart gives a runner on which the same script runs again, so tests see the state after
        // a second launch.
        GameRun run = new GameRun();
        run.Run("wait 5");
        run.Restart().Run("wait 5");
    }

    /// <summary>
    /// The values stay between min and max and reach both.
    /// </summary>
    static void Spans(List<float> values, float min, float max)
    {
        // The precision of 3 means the extremes must match min and max to three decimals, not
        // merely stay between them.
        Assert.Equal(min, values.Min(), 3);
        Assert.Equal(max, values.Max(), 3);
    }

    [Fact]
    public void OneShotEffectBorrowsTheSharedActorAndALoopingOneClonesIt()
    {
        WorldMap();
        MyTweenerActor shared = AnimationManager.EffectActors["StarShine"];
        EffectActpr looping = UnityEngine.Object.FindObjectOfType<EffectActpr>();
        // The copy is made non-looping before any frame runs. Run(0.1f) then lets both effects
        // start.
        EffectActpr once = UnityEngine.Object.Instantiate(looping);
        once.IsLoop = false;
        EngineLoop.Run(0.1f);

        // Actor() makes the one-shot borrow the shared actor and reparent it under itself, while
        // the looping effect keeps an actor of its own parented beneath it.
        once.Actor();
        Assert.Same(shared, once.AnimationActor);
        Assert.Same(once.transform, shared.transform.parent);
        Assert.NotSame(shared, looping.AnimationActor);
        Assert.Same(looping.transform, looping.AnimationActor.transform.parent);
        Assert.True(once.IsPlay && shared.Sprites[0].enabled);
        // Once RepeatTime has passed, the one-shot stops and hides the shared sprite; the looping
        // effect is still playing 3 seconds later.
        EngineLoop.Run(shared.RepeatTime + 0.1f);
        Assert.False(once.IsPlay || shared.Sprites[0].enabled);
        EngineLoop.Run(3f);
        Assert.True(looping.IsPlay && looping.AnimationActor.Sprites[0].enabled);
        Assert.Empty(EngineLoop.Exceptions);
    }

    [Fact]
    public void DataManagerFilesLoadBackAndTheTreeFileIsMissing()
    {
        // A GUID in the folder name keeps every run's files apart.
        string folder = Path.Combine(Path.GetTempPath(), "data-" + Guid.NewGuid());
        Directory.CreateDirectory(folder);
        string current = Directory.GetCurrentDirectory();
        TextWriter error = Console.Error;
        StringWriter log = new StringWriter();
        try
        {
            Directory.SetCurrentDirectory(folder);
            Stage stage = DataManager.LoadStage(1);
            DataManager.SaveStage(1, stage);
            Stage loaded = DataManager.LoadFromFile<Stage>("Assets/Data/Stage/A/1.txt");
            Assert.Equal(DataManager.Serialize(stage), DataManager.Serialize(loaded));
            Assert.Equal(DataManager.Serialize(stage), DataManager.Serialize(DataManager.Deserialize<Stage>(DataManager.Serialize(stage))));

            DataManager.SaveGame_Mission(99, MissionType.Score);
            WorldData world = DataManager.LoadFromFile<WorldData>("Assets/Data/Stage/A/World/WorldData.txt");
            Assert.Equal(MissionType.Score, world.m_DicMissionType["99"]);
            // The saved world file must hold exactly one entry more than LoadWorld returns, and
            // the extra key is "99".
            Assert.Equal(DataManager.LoadWorld().m_DicMissionType.Count + 1, world.m_DicMissionType.Count);

            DataManager.SaveMysteryData(DataManager.LoadMysteryData());
            DataManager.SaveSTreeData(new S_TreeData());
            Assert.True(File.Exists("Assets/Data/Stage/A/Item/MysteryData.txt") && File.Exists("Assets/Data/Stage/A/Item/S_TreeData.txt"));
            // Errors are redirected only now, so the log holds just what LoadSTreeData writes. It
            // must return null even though the file was saved, and it must name that file in the
            // log.
            Console.SetError(log);
            Assert.Null(DataManager.LoadSTreeData());
        }
        finally
        {
            // The current directory is switched back before the delete, so the temporary folder is
            // no longer the working directory when it is removed.
            Console.SetError(error);
            Directory.SetCurrentDirectory(current);
            Directory.Delete(folder, true);
        }
        Assert.Contains("S_TreeData.txt", log.ToString());
    }
}
