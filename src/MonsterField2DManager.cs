/*
 * Creates at most one MonsterField2D per monster id under a container in the GUI root and records
 * each field in fieldMap. The prefab template and the container lookup are both cached.
 * CreateMonsterField does nothing when the id already has a field or has no monster data. It logs
 * an error when the template or the container cannot be found.
 */
using UnityEngine;
using Belsaro;
using System.Collections.Generic;



public class MonsterField2DManager : SingletonBehaviour<MonsterField2DManager>
{
    public const string PrefabName_MonsterField = "MonsterField2D/MonsterField2D";
    /// <summary>
    /// Keyed by monster id, and GetMonsterField returns null for ids that were never created.
    /// </summary>
    public readonly Dictionary<int, MonsterField2D> fieldMap = new Dictionary<int, MonsterField2D>();
    GameObject _monsterFieldTemplate;
    Transform _fieldsContainer;

    public GameObject monsterFieldTemplate
    {
        get
        {
            // Loaded on first use, and loaded again whenever the cached reference reads as null or
            // destroyed.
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
                // Found by scene path, so it stays null until that object exists, and a later
                // access tries the lookup again.
                _fieldsContainer = GameObject.Find("GUIRoot/MonsterFields2D")?.transform;
            }
            return _fieldsContainer;
        }
    }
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
            Debug.LogError("[MonsterField2DManager.CreateMonsterField] failed: monsterFieldTemplate or fieldsContainer is null.");
            return;
        }

        var instance = GameObject.Instantiate(monsterFieldTemplate, fieldsContainer);
        instance.name = "MonsterField2D-" + monsterId;
        //两个Field离远一点，方便主页面寄灵卡片上同时显示两只灵兽的3D模型
        instance.transform.localPosition = new Vector3(100 * monsterId, 100f, 0);
        instance.transform.localEulerAngles = Vector3.zero;
        instance.transform.localScale = Vector3.one;

        var monsterField = instance.GetComponent<MonsterField2D>();
        monsterField.Initialize(monster);
        fieldMap[monsterId] = monsterField;
    }

    public MonsterField2D GetMonsterField(int monsterId)
    {
        MonsterField2D field;
        fieldMap.TryGetValue(monsterId, out field);
        return field;
    }
}
