// Stand-in for the DOTween tween library's DOTweenAnimation (not available here). A tween only moves
// what a renderer draws, and there is none here, so playing one changes nothing the game reads.
using UnityEngine;

namespace DG.Tweening
{
	public class DOTweenAnimation : MonoBehaviour
	{
		public void DORestart (bool fromHere = false)
		{
		}

		public void DOPlayBackwards ()
		{
		}
	}
}
