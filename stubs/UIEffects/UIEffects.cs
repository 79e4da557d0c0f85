// Stand-in for the two UI gradient effects (UIGradient, UICornersGradient) and Coffee's UIShadow:
// they keep the colours the scripts set; their mesh work belongs to the renderer, not rebuilt.
using UnityEngine;

public class UIGradient : MonoBehaviour
{
    public Color m_color1 = Color.white;
    public Color m_color2 = Color.white;
}

public class UICornersGradient : MonoBehaviour
{
    public Color m_topLeftColor = Color.white;
    public Color m_topRightColor = Color.white;
    public Color m_bottomRightColor = Color.white;
    public Color m_bottomLeftColor = Color.white;
}

namespace Coffee.UIExtensions
{
    public class UIShadow : MonoBehaviour { }
}
