using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Coffee.UIExtensions
{
	/// <summary>
	/// Material cache.
	/// </summary>
	public class MaterialCache
	{
		/// <summary>
		/// The material caches.
		/// </summary>
		public static List<MaterialCache> materialCaches = new List<MaterialCache>();

		/// <summary>
		/// Entries are keyed by hash and found by a linear scan. Register adds at most one entry
		/// per hash.
		/// </summary>
		public ulong hash { get; private set; }
		public int referenceCount { get; private set; }
		public Texture texture { get; private set; }
		public Material material { get; private set; }

		/// <summary>
		/// Registers the specified hash.
		/// </summary>
		/// <param name="hash">Hash.</param>
		/// <param name="texture">Texture.</param>
		/// <param name="onCreateMaterial">On create material.</param>
		public static MaterialCache Register(ulong hash, Texture texture, System.Func<Material> onCreateMaterial)
		{
			// Get or create cache.
			var cache = materialCaches.FirstOrDefault(x => x.hash == hash);
			if (cache != null)
			{
				// An entry whose material was destroyed counts as missing. It is removed and
				// rebuilt with a count of 1 instead of being reused.
				if (cache.material)
				{
					// Increment reference count.
					cache.referenceCount++;
				}
				else
				{
					// Remove cache.
					materialCaches.Remove(cache);
					cache = null;
				}
			}

			if (cache == null)
			{
				// onCreateMaterial runs only on a miss. The count starts at 1, so a single
				// Unregister removes the entry.
				cache = new MaterialCache
				{
					hash = hash,
					material = onCreateMaterial(),
					referenceCount = 1
				};
				materialCaches.Add(cache);
			}

			return cache;
		}

		/// <summary>
		/// Registers the specified hash.
		/// </summary>
		/// <param name="hash">Hash.</param>
		/// <param name="onCreateMaterial">On create material.</param>
		public static MaterialCache Register(ulong hash, System.Func<Material> onCreateMaterial)
		{
			// Get or create cache.
			var cache = materialCaches.FirstOrDefault(x => x.hash == hash);
			// Unlike the overload above, this one reuses an entry even if its material was
			// destroyed.
			if (cache != null)
			{
				// Increment reference count.
				cache.referenceCount++;
			}

			if (cache == null)
			{
				cache = new MaterialCache
				{
					hash = hash,
					material = onCreateMaterial(),
					referenceCount = 1
				};
				materialCaches.Add(cache);
			}

			return cache;
		}

		/// <summary>
		/// Unregister the specified hash and checkDestroy.
		/// </summary>
		/// <param name="cache">Cache.</param>
		public static void Unregister(MaterialCache cache)
		{
			if (cache == null)
				return;

			// Decrement reference count.
			cache.referenceCount--;

			// Check destroy.
			if (cache.referenceCount <= 0)
			{
				// At zero references the entry leaves the list. The Material object itself is not
				// destroyed here.
				materialCaches.Remove(cache);
				cache.material = null;
			}
		}
	}
}
