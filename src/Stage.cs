using System.Collections.Generic;

/// <summary>
/// One stage as stored in Resources/Data/Stage/N.txt: goals, move limit, star scores and the board's start.
/// </summary>
public class Stage
{
    public MissionType missionType;
    public List<MissionInfo> missionInfo = new List<MissionInfo>();
    /// <summary>Moves left; the match counts it down during play.</summary>
    public int limit_Move;
    public int scoreStar1;
    public int scoreStar2;
    public int scoreStar3;
    public int TimeBomb_FirstCount;
    /// <summary>Number of colours used, from ORANGE on (4: orange, red, yellow, purple).</summary>
    public int colorCount = 5;
    /// <summary>Pieces placed at the start; every other cell gets a random normal piece.</summary>
    public List<PlaceInfo> items = new List<PlaceInfo>();
    /// <summary>Bottle cages placed at the start, over the piece of their cell.</summary>
    public List<PlaceInfo> cages = new List<PlaceInfo>();
}
