/*
 * Follows the same create-once-per-id pattern as the 2D manager, but for camera-based MonsterField
 * objects placed under a MonsterFields child of the world root. Fields are cached in fieldMap by
 * monster id. A field's Initialize runs only right after that field is instantiated here.
 */
using UnityEngine;
using Belsaro;
using System.Collections.Generic;



public class MonsterFieldManager : SingletonBehaviour<MonsterFieldManager>
{
    public const string PrefabName_MonsterField = "MonsterField/MonsterField";
    public readonly Dictionary<int, MonsterField> fieldMap = new Dictionary<int, MonsterField>();
    GameObject _monsterFieldTemplate;
    Transform _fieldsContainer;

    public GameObject monsterFieldTemplate
    {
        get
        {
            if (!_monsterFieldTemplate)
            {
                _monsterFieldTemplate = AssetManager.Instance.GetAsset<GameObject>(PathUtils.GetPrefabPath(PrefabName_MonsterField));
            }
            return _monsterFieldTemplate;
        }
    }
    public Transform fieldsContainer
    {
        get
        {
            if (!_fieldsContainer)
            {
                // If WorldRoot.Instance is null, the container stays null and CreateMonsterField
                // logs an error; the find is tried again on the next access.
                _fieldsContainer = WorldRoot.Instance?.transform.Find("MonsterFields");
            }
            return _fieldsContainer;
        }
    }
    void Start() { }
    public void CreateMonsterField(int monsterId)
    {
        if (GetMonsterField(monsterId) != null)
        {
            return;
        }
        var monster = MonsterUtils.GetMonster(monsterId);
        if (monster == null)
        {
            return;
        }
        if (!monsterFieldTemplate || !fieldsContainer)
        {
            Debug.LogError("[MonsterFieldManager.CreateMonsterField] failed: monsterFieldTemplate or fieldsContainer is null.");
            return;
        }

        var instance = GameObject.Instantiate(monsterFieldTemplate, fieldsContainer);
        instance.name = "MonsterField-" + monsterId;
        //两个Field离远一点，方便主页面寄灵卡片上同时显示两只灵兽的3D模型
        instance.transform.localPosition = new Vector3(100 * monsterId, -100f, 0);
        instance.transform.localEulerAngles = Vector3.zero;
        instance.transform.localScale = Vector3.one;

        var monsterField = instance.GetComponent<MonsterField>();
        // The monster data is only checked for existence here and is not passed to the field,
        // unlike the 2D version.
        monsterField.Initialize();
        fieldMap[monsterId] = monsterField;
    }

    public MonsterField GetMonsterField(int monsterId)
    {
        MonsterField field;
        fieldMap.TryGetValue(monsterId, out field);
        return field;
    }
}
