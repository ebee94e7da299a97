using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shows the selected weapon's name. SHILIHUA calls qie before it wraps 6 to 1, so 6 shows 机枪.
/// </summary>
public class qiangzhuangtai : MonoBehaviour
{
    public Text wenzi;
    string[] mingzi = { "机枪", "沙包", "狙击枪", "手雷", "地雷" };

    public void qie()
    {
        wenzi.text = mingzi[(zidan.wuqi - 1) % mingzi.Length];
    }
}
