/*
 * Builds every config table on first access and keeps it in a static instance for the rest of the
 * run. Instance creates the single ConfigData lazily, and its constructor parses each table with
 * LitJson from a text asset, so the first caller pays the whole load cost.
 */
using LitJson;
using UnityEngine;

/// <summary>
/// The config tables, read once from the JSON files in Resources/Config. Heroes and pets are indexed
/// [index][level], weapons [hero * 3 + weapon][stage][level], skills [hero * 3 + skill][level] and
/// stage drops [stage][stage + 1].
/// </summary>
public class ConfigData
{
    private static ConfigData instance;

    public Hero_Data[][] roleConfigData;
    public Pet_Data[][] petConfigData;
    public Equip_Data[][][] equipConfigData;
    public SkillLevelUp_Data[][] skillUpConfigData;
    public SkillDamdge[][] skillDamageConfigData;
    public StageProduce_Data[][] levelProduceConfigData;

    public static ConfigData Instance()
    {
        if (instance == null)
        {
            instance = new ConfigData();
        }
        return instance;
    }

    private ConfigData()
    {
        roleConfigData = Load<Hero_Data[][]>("Hero_Data");
        petConfigData = Load<Pet_Data[][]>("Pet_Data");
        equipConfigData = Load<Equip_Data[][][]>("Equip_Data");
        skillUpConfigData = Load<SkillLevelUp_Data[][]>("SkillLevelUp_Data");
        skillDamageConfigData = Load<SkillDamdge[][]>("SkillDamdge");
        StageProduce_Data[] stages = Load<StageProduce_Data[]>("StageProduce_Data");
        levelProduceConfigData = new StageProduce_Data[stages.Length][];
        for (int i = 0; i < stages.Length; i++)
        {
            // Stage drops load as a flat list. Row i gets length i + 2 with only slot i + 1
            // filled, so levelProduceConfigData[3][4] is stages[3] and every other slot in that
            // row is null.
            levelProduceConfigData[i] = new StageProduce_Data[i + 2];
            levelProduceConfigData[i][i + 1] = stages[i];
        }
    }

    private static T Load<T>(string table)
    {
        return JsonMapper.ToObject<T>(Resources.Load<TextAsset>("Config/" + table).text);
    }
}
