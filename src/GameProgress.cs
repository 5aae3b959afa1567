using System;
using System.Collections.Generic;
using System.Text;
using UnityEngine;
using UnityEngine.Monetization;

public class GameProgress : MonoBehaviour
{
    private static GameProgress instance;

    private Dictionary<int, int> stageRecords = new Dictionary<int, int>();
    public static GameProgress getInstance
    {
        get
        {
            if (instance == null)
                instance = FindObjectOfType(typeof(GameProgress)) as GameProgress;

            return instance;
        }
    }

    void Start()
    {
        
    }

    /// <summary>
    /// Stage numbers are 1-based but stored 0-based; stage 1 and any value below it both map to key
    /// 0.
    /// </summary>
    public int GetData(int stageNum)
    {
        stageNum -= 1;
        if (stageNum < 0)
            stageNum = 0;

        if (this.stageRecords.ContainsKey(stageNum))
        {
            return this.stageRecords[stageNum];
        }
        else
            return 0;
    }

    public byte[] ToBytes()
    {
        return Encoding.Default.GetBytes(this.ToStrings());
    }

    /// <summary>
    /// Replaces, rather than merges, all local stage records with the decoded data.
    /// </summary>
    public void MergeWith(byte[] data)
    {
        // FromString also writes purchases, currency, items and rank records straight into prefs
        // and the player manager as a side effect.
        GameProgress cloud = GameProgress.FromString(Encoding.Default.GetString(data));
        this.stageRecords.Clear();
        foreach (var i in cloud.stageRecords)
        {
            this.stageRecords.Add(i.Key, i.Value);
        }
    }

    public void MergeWithString(string input)
    {
        GameProgress cloud = GameProgress.FromString(input);
        this.stageRecords.Clear();
        foreach (var i in cloud.stageRecords)
        {
            this.stageRecords.Add(i.Key, i.Value);
        }
    }

    /// <summary>
    /// Same 1-based to 0-based shift as GetData, so InputData(5, 3) stores key 4 with 3 stars.
    /// </summary>
    public void InputData(int key, int star)
    {
        key -= 1;
        if (key < 0)
            key = 0;

        if (this.stageRecords.ContainsKey(key))
        {
            this.stageRecords[key] = star;
        }
        else
        {
            this.stageRecords.Add(key, star);
        }
    }

    /// <summary>
    /// Format is "GPv3" followed by "?key!value" pairs, e.g. "GPv3?0!3?1!2?9971!0...". Keys 9971
    /// and up are reserved, so stage keys must stay below them.
    /// </summary>
    public string ToStrings()
    {
        string output = "GPv3";
        foreach (var i in this.stageRecords)
        {
            output += string.Format("?{0}!{1}", i.Key, i.Value);
        }

        output += string.Format("?9971!{0}", PlayerPrefs.GetInt("RemoveAds", 0));
        output += string.Format("?9972!{0}", PlayerPrefs.GetInt("HasPackage1", 0));
        output += string.Format("?9973!{0}", PlayerPrefs.GetInt("HasPackage2", 0));
        output += string.Format("?9974!{0}", PlayerPrefs.GetInt("HasPackage3", 0));
        output += string.Format("?9975!{0}", PlayerPrefs.GetInt("HasPackage4", 0));

        output += string.Format("?9981!{0}", PlayerInfoManager.getInstance.Gold);
        output += string.Format("?9982!{0}", PlayerInfoManager.getInstance.Item1Count);
        output += string.Format("?9983!{0}", PlayerInfoManager.getInstance.Item2Count);
        output += string.Format("?9984!{0}", PlayerInfoManager.getInstance.Item3Count);
        output += string.Format("?9985!{0}", PlayerInfoManager.getInstance.Item4Count);
        output += string.Format("?9986!{0}", PlayerInfoManager.getInstance.Item5Count);
        // Slot 9987 is always written as 0 and read back as 0.
        output += string.Format("?9987!{0}", 0);

        output += string.Format("?9988!{0}", PlayerPrefs.GetInt("CouponLog", 11111));
        output += string.Format("?9989!{0}", PlayerPrefs.GetInt("DailyRewardNum", 0));
        output += string.Format("?9990!{0}", PlayerPrefs.GetInt("StarReward", 0));
        output += string.Format("?9991!{0}", PlayerPrefs.GetInt("StarRewardNum", 0));
        output += string.Format("?9992!{0}", PlayerPrefs.GetInt("MovieShareCount", 0));

        output += string.Format("?9994!{0}", PlayerPrefs.GetInt("RankRecordTurnScore", 0));
        output += string.Format("?9995!{0}", PlayerPrefs.GetInt("RankRecordTurnLink", 0));
        output += string.Format("?9996!{0}", PlayerPrefs.GetInt("RankRecordTimeScore", 0));
        output += string.Format("?9997!{0}", PlayerPrefs.GetInt("RankRecordTimeLink", 0));
        output += string.Format("?9998!{0}", PlayerPrefs.GetInt("RankRecordCombo", 0));

        return output;
    }

    public static GameProgress FromString(string input)
    {
        GameProgress gp = new GameProgress();
        // Null, empty or bad-header input yields an empty object and leaves prefs untouched.
        if (input == null)
            return gp;

        // 입력된 문자열을 ?로 나눔
        string[] spInput = input.Split(new char[] { '?' });

        if (spInput.Length <= 0)
            return gp;

        // Only the header is checked; a bad value later makes Convert.ToInt32 throw and abort the
        // rest of the load.
        if (!spInput[0].StartsWith("GPv3"))
        {
            Debug.LogError("Failed to parse game progress from: " + input);
            return gp;
        }

        if (spInput.Length <= 1)
        {
            return gp;
        }
        else
        {
            for (int i = 1; i < spInput.Length; i++)
            {
                // !로 나눔
                string[] spData = spInput[i].Split(new char[] { '!' });
                // Segments without a "!" are skipped.
                if (spData.Length < 2)
                    continue;

                switch (spData[0])
                {
                    case "9971": PlayerPrefs.SetInt("RemoveAds", Convert.ToInt32(spData[1])); break;
                    case "9972": PlayerPrefs.SetInt("HasPackage1", Convert.ToInt32(spData[1])); break;
                    case "9973": PlayerPrefs.SetInt("HasPackage2", Convert.ToInt32(spData[1])); break;
                    case "9974": PlayerPrefs.SetInt("HasPackage3", Convert.ToInt32(spData[1])); break;
                    case "9975": PlayerPrefs.SetInt("HasPackage4", Convert.ToInt32(spData[1])); break;
                    case "9981": PlayerInfoManager.getInstance.ChangeGold(Convert.ToInt32(spData[1])); break;
                    case "9982": PlayerInfoManager.getInstance.SetItemCount(DataMaster.ItemType.Hammer, Convert.ToInt32(spData[1])); break;
                    case "9983": PlayerInfoManager.getInstance.SetItemCount(DataMaster.ItemType.Rainbow, Convert.ToInt32(spData[1])); break;
                    case "9984": PlayerInfoManager.getInstance.SetItemCount(DataMaster.ItemType.Pallette, Convert.ToInt32(spData[1])); break;
                    case "9985": PlayerInfoManager.getInstance.SetItemCount(DataMaster.ItemType.Bomb, Convert.ToInt32(spData[1])); break;
                    case "9986": PlayerInfoManager.getInstance.SetItemCount(DataMaster.ItemType.BombM, Convert.ToInt32(spData[1])); break;
                    case "9987": PlayerInfoManager.getInstance.SetItemCount(DataMaster.ItemType.End, 0); break;

                    case "9988": PlayerPrefs.SetInt("CouponLog", Convert.ToInt32(spData[1])); break;
                    case "9989": PlayerPrefs.SetInt("DailyRewardNum", Convert.ToInt32(spData[1])); break;
                    case "9990": PlayerPrefs.SetInt("StarReward", Convert.ToInt32(spData[1])); break;
                    case "9991": PlayerPrefs.SetInt("StarRewardNum", Convert.ToInt32(spData[1])); break;
                    case "9992": PlayerPrefs.SetInt("MovieShareCount", Convert.ToInt32(spData[1])); break;

                    case "9994": PlayerPrefs.SetInt("RankRecordTurnScore", Convert.ToInt32(spData[1])); break;
                    case "9995": PlayerPrefs.SetInt("RankRecordTurnLink", Convert.ToInt32(spData[1])); break;
                    case "9996": PlayerPrefs.SetInt("RankRecordTimeScore", Convert.ToInt32(spData[1])); break;
                    case "9997": PlayerPrefs.SetInt("RankRecordTimeLink", Convert.ToInt32(spData[1])); break;
                    case "9998": PlayerPrefs.SetInt("RankRecordCombo", Convert.ToInt32(spData[1])); break;

                    // Any key not reserved is a stage record; +1 undoes the -1 in InputData so the
                    // stored key is kept.
                    default: gp.InputData(Convert.ToInt32(spData[0]) + 1, Convert.ToInt32(spData[1])); break;
                }
            }
            // Prefs are saved only when at least one pair followed the header.
            PlayerPrefs.Save();
            return gp;
        }
    }

    public int GetStageKey(int stageNum, int stepNum)
    {
        // Joins stage and a two-digit step, e.g. stage 3 step 7 gives 307; steps of 100 or more
        // would collide with later stages.
        return Convert.ToInt32(string.Format("{0}{1:d2}", stageNum, stepNum));
    }

    public class StageRecord
    {
        private int star;

        public StageRecord(int star)
        {
            this.Star = star;
        }

        public int Star
        {
            get
            {
                return star;
            }

            set
            {
                star = value;
            }
        }
    }
}
