// Plain stand-in for Anima2D, not the real library.
using UnityEngine;

namespace Anima2D
{
	/// <summary>
	/// Holds the index of the frame it shows.
	/// </summary>
	public class SpriteMeshAnimation : MonoBehaviour
	{
		public int frame;
	}
}
