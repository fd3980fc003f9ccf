// Stand-in for the 2DxFX sprite-effect components (global namespace): they only hold their
// settings, as nothing is drawn here.
using UnityEngine;

public class _2dxFX_Outline : MonoBehaviour
{
	public float _OutLineSpread;
	public Color _ColorX;
}

public class _2dxFX_Color : MonoBehaviour
{
}
