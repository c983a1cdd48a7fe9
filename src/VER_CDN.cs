using UnityEngine;

namespace PrileVo.Protocol
{
	/// <summary>
	/// The loader's version data slot; the version itself comes with DAILY_CDN.strVerValue.
	/// </summary>
	public class VER_CDN : MonoBehaviour
	{
	}
}
