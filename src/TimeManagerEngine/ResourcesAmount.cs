/*
 * Holds a count for each of eight kinds, four resources and four kinds of workers, reached by
 * index 0 to 7 or by ResourceType. Copying, adding, subtracting and clearing all loop over that
 * indexer, which throws IndexOutOfRangeException outside 0 to 7.
 */
using System;
using System.Collections.Generic;

namespace TimeManagerEngine
{
	public class ResourcesAmount
	{
		public int food;
		public int wood;
		public int stone;
		public int gem;
		public int worker;
		/// <summary>
		/// Index 5, the slot ResourceType calls Res_Raptor.
		/// </summary>
		public int fireman;
		public int wizard;
		public int humorist;

		public ResourcesAmount()
		{
		}

		/// <summary>
		/// Starts from all zero and adds other's counts, so later changes to either object leave
		/// the other alone.
		/// </summary>
		public ResourcesAmount(ResourcesAmount other)
		{
			AddResources(other);
		}

		public int this[int index]
		{
			get
			{
				switch (index)
				{
				case 0: return food;
				case 1: return wood;
				case 2: return stone;
				case 3: return gem;
				case 4: return worker;
				case 5: return fireman;
				case 6: return wizard;
				case 7: return humorist;
				default: throw new IndexOutOfRangeException();
				}
			}
			set
			{
				switch (index)
				{
				case 0: food = value; break;
				case 1: wood = value; break;
				case 2: stone = value; break;
				case 3: gem = value; break;
				case 4: worker = value; break;
				case 5: fireman = value; break;
				case 6: wizard = value; break;
				case 7: humorist = value; break;
				default: throw new IndexOutOfRangeException();
				}
			}
		}

		public int this[ResourceType type]
		{
			get { return this[(int)type]; }
			set { this[(int)type] = value; }
		}

		/// <summary>
		/// True if any of the eight counts, workers included, is above zero; a negative count left
		/// by a forced decrease counts as none.
		/// </summary>
		public bool haveResources
		{
			get
			{
				for (int i = 0; i < 8; i++)
				{
					if (this[i] > 0)
					{
						return true;
					}
				}
				return false;
			}
		}

		// The kinds of workers (worker, raptor, wizard, humorist) this amount asks for.
		public List<ResourceType> WorkersTypes
		{
			get
			{
				List<ResourceType> types = new List<ResourceType>();
				// Starts at Res_Worker (4), so the four resources are never listed; for example,
				// worker 2 and wizard 1 give [Res_Worker, Res_Wizard].
				for (int i = (int)ResourceType.Res_Worker; i < 8; i++)
				{
					if (this[i] > 0)
					{
						types.Add((ResourceType)i);
					}
				}
				return types;
			}
		}

		public void AddResources(ResourcesAmount res)
		{
			for (int i = 0; i < 8; i++)
			{
				this[i] += res[i];
			}
		}

		// Returns whether there was enough of everything; decreases only then, or anyway when force is set.
		public bool DecreaseResources(ResourcesAmount res, bool force)
		{
			// All kinds are checked before anything changes, so a short amount leaves this as it
			// was; with force it goes below zero, for example wood 3 minus 5 leaves -2 and returns
			// false.
			bool enough = true;
			for (int i = 0; i < 8; i++)
			{
				if (this[i] < res[i])
				{
					enough = false;
				}
			}
			if (enough || force)
			{
				for (int i = 0; i < 8; i++)
				{
					this[i] -= res[i];
				}
			}
			return enough;
		}

		public void Clear()
		{
			for (int i = 0; i < 8; i++)
			{
				this[i] = 0;
			}
		}
	}
}
