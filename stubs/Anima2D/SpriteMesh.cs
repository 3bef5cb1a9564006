// Plain stand-in for Anima2D, not the real library.
using UnityEngine;

namespace Anima2D
{
	/// <summary>
	/// A blank sprite mesh asset; the game only holds references to it.
	/// </summary>
	public class SpriteMesh : ScriptableObject
	{
	}
}
