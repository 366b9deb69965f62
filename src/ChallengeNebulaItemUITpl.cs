/*
 * Shows one monster's nebula panel: a nebula image, a star for each passive challenge of the next
 * breakthrough level, a breakthrough node, and lines between them that light up as the weight
 * passes each node. Initialize only stores the monster and index; OnShow then calls UpdateContent.
 * UpdateContent reads the configs, parses the star positions, and rebuilds the passive items, the
 * active item and the lines from the pools. The lines come last because they read the positions
 * and target weights of the items spawned just before.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using Belsaro;
using UIBinderGenerator;

// 无限挑战-区域模板
public class ChallengeNebulaItemUITpl : ChallengeNebulaItemUITplGen
{
    /// <summary>
    /// Caches nebula sprites per panel, keyed by monster id.
    /// </summary>
    private readonly Dictionary<int, Sprite> _mapMonsterNebula = new Dictionary<int, Sprite>();
    /// <summary>
    /// The items this panel has spawned are kept here so they can be despawned on the next refresh
    /// and read when the lines are drawn.
    /// </summary>
    private readonly List<ChallengePassiveItemUITpl> _listPassiveItem = new List<ChallengePassiveItemUITpl>();
    private ChallengeActiveItemUITpl _activeItem;
    private readonly List<ChallengeNebulaLineUITpl> _listNebulaLine = new List<ChallengeNebulaLineUITpl>();
    public GameEntity monster { get; private set; }
    public int index { get; private set; }

    /// Awake 阶段预制件的初始化逻辑，仅包含该预制件生命周期内，有且仅有一次执行的逻辑，使用 OnAwake 回调
    protected override void OnAwake()
    {
        base.OnAwake();

        ChallengeNebulaItemPool.Instance.SetTemplatePrefab(gameObject);
    }

    protected override void OnShow()
    {
        base.OnShow();

        UpdateContent();
    }

    public void Initialize(GameEntity monsterEntity, int itemIndex)
    {
        monster = monsterEntity;
        index = itemIndex;
    }

    public void UpdateContent()
    {
        if (monster == null)
            return;
        
        int monsterId = monster.monster.id;
        string monsterName = MonsterUtils.GetName(monster);
        int breakthroughLevel = MonsterUtils.GetBreakthroughLevel(monster);
        int weight = MonsterUtils.GetWeight(monster);
        
        c_image_nebula.sprite = GetNebulaSprite(monsterId);

        // Everything here describes progress toward the next breakthrough level. For example, at
        // level 2 the panel shows the passive challenges and breakthrough config for level 3.
        int breakthroughTargetLevel = breakthroughLevel + 1;
        BreakthroughConfig breakthroughConfig = BreakthroughConfigManager.Instance.GetConfigByMonsterAndLevel(monsterId, breakthroughTargetLevel);
        // Positions come from the config's star_pos entries, each an "x|y" pair of floats. Passive
        // items take positions from index 0 upward and the active node always takes index 4, so at
        // least five entries are needed.
        List<Vector2> itemPosList = GetItemPosList(breakthroughConfig);
        
        var challengeList = ChallengeConfigManager.Instance.GetConfigArrayByMonsterAndBreakthroughLevel(monsterId, breakthroughTargetLevel);
        UpdatePassiveItems(challengeList, itemPosList);
        UpdateActiveItem(breakthroughConfig, itemPosList[4]);
        UpdateNebulaLines();
    }

    private void UpdatePassiveItems(List<ChallengeConfig> challengeList, List<Vector2> itemPosList)
    {
        // Earlier items go back to the pool before new ones are spawned for the current challenge
        // list.
        ChallengePassiveItemPool.Instance.Despawn(_listPassiveItem);
        
        for (int i = 0; i < challengeList.Count; i++)
        {
            var challengeConfig = challengeList[i];
            var challengePassiveItem = ChallengePassiveItemPool.Instance.Spawn(c_panel_nebula_starts);
            challengePassiveItem.Initialize(challengeConfig, i, itemPosList[i]);
            _listPassiveItem.Add(challengePassiveItem);
        }
    }

    private void UpdateActiveItem(BreakthroughConfig breakthroughConfig, Vector2 itemPos)
    {
        ChallengeActiveItemPool.Instance.Despawn(_activeItem);
        
        var challengeActiveItem = ChallengeActiveItemPool.Instance.Spawn(c_panel_nebula_starts);
        challengeActiveItem.Initialize(breakthroughConfig, itemPos);
        _activeItem = challengeActiveItem;
    }

    private void UpdateNebulaLines()
    {
        int monsterWeight = MonsterUtils.GetWeight(monster);

        ChallengeNebulaLinePool.Instance.Despawn(_listNebulaLine);
        
        // Draws one line per passive item: each connects to the next passive item, and the last
        // connects to the active node, so n items give n lines.
        for (int i = 0; i < _listPassiveItem.Count; i++)
        {
            ChallengePassiveItemUITpl passiveItem = _listPassiveItem[i];
            Vector2 startPoint = passiveItem.rectTransform.anchoredPosition;
            int startWeight = passiveItem.GetTargetWeight();

            Vector2 endPoint;
            float endWeight;
            if (i == _listPassiveItem.Count - 1)
            {
                endPoint = _activeItem.rectTransform.anchoredPosition;
                endWeight = _activeItem.GetTargetWeight();
            }
            else
            {
                ChallengePassiveItemUITpl nextItem = _listPassiveItem[i + 1];
                endPoint = nextItem.rectTransform.anchoredPosition;
                endWeight = nextItem.GetTargetWeight();
            }
            
            //计算当前进度比例
            float processRate;
            // Segment progress by weight: below the start it is 0, above the end it is 1,
            // otherwise it is linear. For example, start 100, end 200 and weight 150 give 0.5.
            // endWeight is a float, so the division is not truncated.
            if (monsterWeight < startWeight)
            {
                processRate = 0;
            }
            else if (monsterWeight > endWeight)
            {
                processRate = 1;
            }
            else
            {
                processRate = (monsterWeight - startWeight) / (endWeight - startWeight);
            }

            ChallengeNebulaLineUITpl nebulaLineUITpl = ChallengeNebulaLinePool.Instance.Spawn(c_panel_nebula_lines);
            nebulaLineUITpl.Initialize(startPoint, endPoint, processRate);
            _listNebulaLine.Add(nebulaLineUITpl);
        }
    }

    private List<Vector2> GetItemPosList(BreakthroughConfig breakthroughConfig)
    {
        var posList = new List<Vector2>();
        
        foreach (string singlePos in breakthroughConfig.star_pos)
        {
            string[] items = singlePos.Split('|');
            Vector2 pos = new Vector2(float.Parse(items[0]), float.Parse(items[1]));
            posList.Add(pos);
        }

        return posList;
    }

    private Sprite GetNebulaSprite(int monsterId)
    {
        // Each nebula image is loaded synchronously at most once per panel instance and then
        // reused from the cache.
        if (!_mapMonsterNebula.TryGetValue(monsterId, out Sprite sprite))
        {
            var monsterDisplayConfig = MonsterDisplayConfig.Get(monsterId);
            string path = PathUtils.GetTexturePath("UI/ChallengeNebula/" + monsterDisplayConfig.nebula_image);
            sprite = SingletonBehaviour<AssetManager>.Instance.loadSync<Sprite>(path);

            _mapMonsterNebula[monsterId] = sprite;
        }

        return sprite;
    }
}
