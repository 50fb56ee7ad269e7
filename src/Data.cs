/*
 * Loads the Data ScriptableObject from Resources, declares an attribute class with no members, and
 * defines two plain truck records: an index-and-grade pair, and a grade with a list of such pairs.
 */
using System.Collections.Generic;
using UnityEngine;
using System;


public class Data : ScriptableObject
{
    static Data _Instance;
    public Data()
    {
    }
    public static Data Instance
    {

        get
        {
            // Every read loads the asset again. The path is the folder, a slash, then the type
            // name, so Data resolves to "Data/Data"; Resources.Load returns null when no asset is
            // there.
            _Instance = LoadScriptableObject<Data>("Data");
            return _Instance;
        }
    }
    
    public static T LoadScriptableObject<T>(string path)
    where T : ScriptableObject
    {
        return Resources.Load<T>(path + "/" + typeof(T));
    }
}
//----------------------------------------------------------------------
/// <summary>
/// RunTime 실시간으로 Attribute 에 적용된 값을 Inspector View 에 보여줍니다
/// </summary>
[AttributeUsage(AttributeTargets.Field | AttributeTargets.Property)]
public class ExposePropertyAttribute : System.Attribute
{
    public ExposePropertyAttribute()
    {
    }
}
//----------------------------------------------------------------------
public class Mytruck
{
    public int truckindex;
    public int truckgrade;
}
//------------------------------------
public class myfoodtruckdata
{
    public int m_MyFoodTruckGrade;
    public List<Mytruck> gradelist = new List<Mytruck>();
}
