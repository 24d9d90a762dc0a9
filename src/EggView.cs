/*
 * Controls the hatching egg. Its animator starts off, BeginHatch turns it on, Birth tells Snake to
 * hatch the worm, which enables walking, and EndHatch turns the animator off again.
 */
using UnityEngine;

namespace CacingBesarAlaska
{
	public class EggView : MonoBehaviour
	{
		private Animator animator;

		
		void Start()
		{
			animator = GetComponent<Animator>();
			animator.enabled = false;
		}


		public void BeginHatch()
		{
			animator.enabled = true;
		}


		public void Birth()
		{
			Snake.Instance.EggHatch();
		}


		public void EndHatch()
		{
			animator.enabled = false;
		}
	}
}
