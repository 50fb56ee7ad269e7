using System;
using System.Text;
using JsonFx.Json;
using UnityEngine;

public static class DataManager
{
    /// <summary>
    /// Editor-side root for saved files. The loaders read the matching Resources path
    /// "Data/Stage/...".
    /// </summary>
    private static string Path_Stage = "Assets/Data/Stage/";

   #region Stage Data

    /// <summary>
    /// 스테이지 불러오기
    /// 저장 경로 : Data/Stage/X/Stage/파일명
    ///     X = 스테이지의 집합
    ///         실제 단계 = 집합 번호 * 최대 단계 수 + 스테이지 수
    ///             1단계 + 집합번호 * 10
    ///         리소드 폴더 전용 또는 C#(리소스 폴더 C# 참조 불가로 인한 Stage로 참조)
    /// </summary>
    /// <param name="stage">스테이지 수</param>
    /// <param name="set">스테이지의 집합</param>
    /// <returns></returns>
    public static Stage LoadStage(int stage, int set = 0)
    {
        //실제 파일 접근하여 데이터 불러오기
        return DataManager.LoadFromResource<Stage>("Data/Stage/" + stage);
    }

    /// <summary>
    /// 스테이지 저장하기
    /// 저장 경로 : Data/Stage/X/Stage/파일명
    ///     X = 스테이지의 집합
    ///         실제 단계 = 집합 번호 * 최대 단계 수 + 스테이지 수
    ///             1단계 + 집합번호 * 10
    ///         PC C# 제작
    /// </summary>
    public static void SaveStage(int stage, Stage csd,int set = 0)
    {
        //집합 번호로 폴더 분류
        string path_set = (((char)(set + 65)) + "/");
      
        //실제 파일 접근하여 저장하기
        DataManager.SaveToFile<Stage>(Path_Stage + path_set + stage + ".txt", csd);
    }

    #endregion



    #region World Data

    /// <summary>
    /// 스테이지의 미션 타입 저장하기
    /// </summary>
    /// <param name="stage"></param>
    /// <param name="type"></param>
    public static void SaveGame_Mission(int stage,MissionType type)
    {
        //SaveData 불러오기
        WorldData cgd = LoadWorld();

        // The indexer overwrites an existing stage key or adds a new one. The whole world file is
        // then re-saved to the set 0 folder.
        cgd.m_DicMissionType[stage.ToString()] = type;

        SaveGame(cgd);
    }

    /// <summary>
    /// 게임 WorldData 불러오기
    /// 저장 경로 : Data/Stage/X/Stage/WorldData.txt
    ///     
    ///         PC C# 제작
    /// </summary>
    /// <param name="set"></param>
    /// <returns></returns> GameData
    public static WorldData LoadWorld(int set = 0)
    {
        //게임 데이터 세이브 파일 불러오기
        return DataManager.LoadFromResource<WorldData>("Data/Stage/World/WorldData");
    }
    
    /// <summary>
    /// 게임 데이터 저장하기
    /// 저장 경로 : Data/Stage/X/Stage/WorldData.txt
    ///     
    ///         PC C# 제작
    /// </summary>
    /// <param name="set"></param>
    /// <returns></returns> GameData
    public static void SaveGame(WorldData cgd, int set = 0)
    {
        //집합 번호로 폴더 분류
        string path_set = (((char)(set + 65)) + "/");

        //게임 데이터 세이브 파일 저장하기
        DataManager.SaveToFile<WorldData>(Path_Stage + path_set + "World/WorldData.txt", cgd);
    }
  
    #endregion



    #region Mystery Data

    /// <summary>
    /// 미스터리 데이터 불러오기
    /// 저장 경로 : Data/Stage/Item/MysteryData.txt
    ///     
    ///         PC C# 제작
    /// </summary>
    /// <returns>MysteryData</returns>
    public static MysteryData LoadMysteryData(int set = 0)
    {
        //미스터리 데이터 파일 불러오기
        return DataManager.LoadFromResource<MysteryData>("Data/Stage/Item/MysteryData");
    }

    /// <summary>
    ///  미스터리 데이터 저장하기
    ///  저장 경로 : Data/Stage/Item/MysteryData.txt
    ///      
    ///         PC C# 제작
    /// </summary>
    /// <param name="info">저장할 정보</param>
    public static void SaveMysteryData(MysteryData info, int set = 0)
    {
        //집합 번호로 폴더 분류
        string path_set = (((char)(set + 65)) + "/");

        //미스터리블럭 정보 파일 저장하기
        DataManager.SaveToFile<MysteryData>(Path_Stage + path_set + "Item/MysteryData.txt", info);
    }

    #endregion



    #region Stamina Tree Data

    /// <summary>
    /// 스테미나 트리 데이터 불러오기
    /// 저장 경로 : Data/Stage/item/S_TreeData.txt
    ///     
    ///      PC C# 제작
    /// </summary>
    /// <returns>S_TreeData</returns>
    public static S_TreeData LoadSTreeData(int set = 0)
    {
        // The only loader that returns null on failure instead of throwing, so callers must handle
        // null.
        S_TreeData s_tree = null;

        try
        {
            s_tree = DataManager.LoadFromResource<S_TreeData>("Data/Stage/Item/S_TreeData");
        }
        catch
        {
            Debug.LogError("S_TreeData.txt 파일이 존재하지 않습니다.");
        }

        return s_tree;
    }

    /// <summary>
    ///  스테미나 트리 데이터 저장하기
    ///  저장 경로 : Data/Stage/item/S_TreeData.txt
    ///      
    ///      PC C# 제작
    /// </summary>
    /// <param name="info">저장할 정보</param>
    public static void SaveSTreeData(S_TreeData info, int set = 0)
    {
        //집합 번호로 폴더 분류
        string path_set = (((char)(set + 65)) + "/");

        //스테미나 과일 트리 정보 파일 저장하기
        DataManager.SaveToFile<S_TreeData>(Path_Stage + path_set + "Item/S_TreeData.txt", info);
    }

    #endregion



    #region File Read & Write
    /// <summary>
    /// 리소스 -> Resources
    /// 데이터만 로드
    /// Resources.Load가 실행될 때 압축된 텍스트 데이터도 따로 풀림. 즉, 결과적으로 데이터 불러오는 속도 이점이 없음
    /// </summary>
    /// <typeparam name="T">데이터 형</typeparam>
    /// <param name="path">시작 경로 : Resources/ 기준 | 확장자는 제외</param>
    /// <returns></returns>
    public static T LoadFromResource<T>(string path)
    {
        //유니티C#에서 Resource 폴더는 텍스트 확장자를 제외한 순수 텍스트만 불러오기로 제외
        //그러므로 다른 확장자로 일단 저장한다음 TextAsset으로 불러옴. 리소스 폴더는 확장자는 관계가 없음.
        TextAsset textasset = Resources.Load(path) as TextAsset;

        // A missing or non-text asset leaves the as-cast null, and this line then throws
        // NullReferenceException.
        return JsonReader.Deserialize<T>(textasset.text);
    }

    /// <summary>
    /// 파일 -> 파일 경로에 있는 파일 로드
    /// 데이터만 로드 = 압축 텍스트 파일
    /// 얘두 속도 느려터짐..
    /// </summary>
    /// <typeparam name="T">데이터 형</typeparam>
    /// <param name="path">시작 경로 : Data/~.txt 기준 | 확장자는 필수</param>
    /// <returns></returns>
    public static T LoadFromFile<T>(string path)
    {
        return JsonReader.Deserialize<T>(JFileMgr.File_Read_String(path));
    }

    /// <summary>
    /// 파일 -> 파일 경로에 해당파일 생성후 데이터 저장
    /// 데이터만 저장 = 압축 텍스트 파일
    /// </summary>
    /// <param name="path">경로</param>
    /// <typeparam name="T">저장 데이터형</typeparam>
    /// <param name="_obj">저장할 데이터.</param>
    public static void SaveToFile<T>(string path, T _obj)
    {
        // Stored as JSON text; LoadFromFile reverses it with JsonReader.
        JFileMgr.File_Create_String(path, JsonWriter.Serialize(_obj));
    }

    /// <summary>
    /// 플레이어프리팹(디바이스) 에서 데이터 불러오기
    /// </summary>
    /// <param name="key"></param>
    /// <returns></returns>
    public static T LoadFromPlayerPrefs<T>(string key)
    {
        // "-1" marks an absent key. A stored value of exactly "-1" is therefore also treated as
        // absent.
        string temp = SecurityPlayerPrefs.GetString(key, "-1");
        
        T result = default(T);
        if (temp.Equals("-1"))
        {
            // For class types this is null; GameData.SSD_GetData substitutes a new SSD.
            return result;
        }
        else
        {
            try
            {
                result = JsonReader.Deserialize<T>(temp);
            }
            catch (Exception e)
            {
                // A parse failure is only logged, and default(T) is returned as if the key were
                // absent.
                Debug.Log("error Load Data!!!!!!!!!!!!!!" + key + e);
            }
        }

        return result;
    }


    /// <summary>
    /// 플레이어프리팹(디바이스) 에 데이터 저장하기
    /// </summary>
    /// <typeparam name="T">저장 데이터형</typeparam>
    /// <param name="key"></param>
    /// <param name="_obj">저장할 데이터.</param>
    public static void SaveToPlayerPrefs<T>(string key, T _obj)
    {
        // Same JSON form that LoadFromPlayerPrefs expects, under the same key.
        SecurityPlayerPrefs.SetString(key, JsonWriter.Serialize(_obj));
    }

    /// <summary>
    /// string 데이터->실제 데이터로 변경
    /// </summary>
    /// <param name="data"></param>
    /// <typeparam name="T"></typeparam>
    /// <returns></returns>
    public static T Deserialize<T>(string data)
    {
        return JsonReader.Deserialize<T>(data);
    }

    /// <summary>
    /// 실제 데이터->string데이터로 변경
    /// </summary>
    /// <param name="_obj"></param>
    /// <typeparam name="T"></typeparam>
    /// <returns></returns>
    public static string Serialize<T>(T _obj)
    {
        StringBuilder stringBuilder = new StringBuilder();

        JsonWriter jw = new JsonWriter(stringBuilder);
        // Compact single-line JSON without indentation or line breaks.
        jw.PrettyPrint = false;
        jw.Write(_obj);

        return stringBuilder.ToString();
    }
    #endregion
}
