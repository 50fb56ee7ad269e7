using System.Collections.Generic;

/// <summary>
/// The world's stages: each stage number (as text) with the kind of its goals.
/// </summary>
public class WorldData
{
    public Dictionary<string, MissionType> m_DicMissionType = new Dictionary<string, MissionType>();
}
