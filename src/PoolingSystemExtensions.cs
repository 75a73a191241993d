/*
 * Extension methods that let any GameObject call PoolingSystem's destroy, effect and sound methods
 * directly, each passing its arguments through unchanged.
 */
using UnityEngine;

	public static class PoolingSystemExtensions
	{
		/// <summary>
		/// Bullet uses this to hand itself back once its lifetime has passed.
		/// </summary>
		public static void DestroyAPS(this GameObject myobject)
		{
			PoolingSystem.DestroyAPS(myobject);
		}

		public static void PlayEffect(this GameObject particleEffect, int particlesAmount)
		{
			PoolingSystem.PlayEffect(particleEffect, particlesAmount);
		}
		
		public static void PlaySound(this GameObject soundSource)
		{
			PoolingSystem.PlaySound(soundSource);
		}
	}
