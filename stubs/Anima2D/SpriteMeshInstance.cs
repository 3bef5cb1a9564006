// Plain stand-in for Anima2D, not the real library.
using UnityEngine;

namespace Anima2D
{
	/// <summary>
	/// Holds the sprite mesh it draws.
	/// </summary>
	public class SpriteMeshInstance : MonoBehaviour
	{
		public SpriteMesh spriteMesh;
	}
}
