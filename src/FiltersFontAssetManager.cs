/*
 * Checks player input against a table of filter strings loaded in Start and against disallowed
 * spaces. Input fails if, for any filter, the characters of the input that occur in that filter,
 * joined in order, contain the filter. Input also fails if it has an ASCII space or a full-width
 * space. Instance is set in Awake and the filter array in Start, so a check made before Start
 * tests only spaces.
 */
using UnityEngine;
using System.Collections.Generic;
using GameCommon;

/// <summary>
/// 过滤字符集合管理器
/// </summary>
public class FiltersFontAssetManager : MonoBehaviour
{

    //需要过滤的字符串
    private string[] fliters;

    //T读取表中的数据
     List<FiltersFontData> Filtersfont = new List<FiltersFontData>();

    public static FiltersFontAssetManager Instance = null;

    void Awake()
    {
        Instance = this;
    }

    void Start()
    {
        Filtersfont = DataFileManager.Instance.GetData<FiltersFontData>("Filtersfont");
        // Copies the filter strings from the table rows into a plain array, in table order.
        fliters = new string[Filtersfont.Count];
        for (int i = 0; i < Filtersfont.Count; i++)
        {
            fliters[i] = Filtersfont[i].Filtersfont;
        }
    }
    /// <summary>
    /// 判断字符串中是否含有不和管理的字体或者不允许的空格
    /// </summary>
    /// <param name="Inputvalue"></param>
    /// <returns></returns>
    public  bool IsHasFiltersfont(string Inputvalue)
    {
        
        bool Isout = false;

        // The space check runs only when the filter check has not already matched.
        if (IshasFiltersfont(Inputvalue))
        {

            Isout = true;

        }
        
        else if (IshasSpace(Inputvalue))
        {

            Isout = true;

        }

        return Isout;

    }

    /// <summary>
    /// 判断是否含有不允许的空格
    /// </summary>
    /// <param name="Inputvalue"></param>
    /// <returns></returns>
    private  bool IshasSpace(string Inputvalue)
    {

        bool Isout = false;

        char[] inputChars = Inputvalue.ToCharArray();

        for (int i = 0; i < inputChars.Length; i++)
        {

            // 12288 is U+3000, the full-width ideographic space.
            if (inputChars[i] == 12288)
            {
                Isout = true;

                break;
            }
            else if (inputChars[i] == ' ')
            {

                Isout = true;

                break;
            }
        }

        return Isout;
    }

    /// <summary>
    /// 判断是否含有不允许的字符
    /// </summary>
    /// <param name="q"></param>
    /// <returns></returns>
    private  bool IshasFiltersfont(string q)
    {
        bool IsHas = false;
        string gathered = null;

        //首先将原始数据转换为字符数组
        char[] cs = q.ToCharArray();

        if (fliters != null)
        {

            // Each filter collects the input characters found anywhere in it, in input order, and
            // matches if it is a substring of what was collected. With filter "ab", input "xaby"
            // collects "ab" and matches, and so does "a-b", because characters outside the filter
            // are dropped.
            for (int i = 0; i < fliters.Length; i++)
            {

                //查找过滤字符集合，查看是否包含原始数据字符串
                for (int j = 0; j < cs.Length; j++)
                {
                    // Null filter entries are skipped. An empty filter collects nothing, so it
                    // never matches.
                    if (fliters[i] != null && fliters[i].Contains(cs[j].ToString()))
                    {
                        gathered += cs[j];
                    }
                }

                if (null != gathered)
                {
                    //说明数据库中有包含在允许字符集合中的字符
                    if (gathered.Contains(fliters[i]))
                    {
                        IsHas = true;
                        break;
                    }
                    else
                    {
                        // The collected string is cleared before the next filter, unless this
                        // filter matched.
                        gathered = null;
                    }
                }
            }
        }
        return IsHas;
    }
}
