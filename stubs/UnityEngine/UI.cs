// Stands in for Unity's UI text, which is not here: only the member that qiangzhuangtai uses.
namespace UnityEngine.UI;

public class Text : Component { public string text; }
