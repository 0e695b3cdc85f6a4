/*
 * Keeps static pools of claw and gremlin GameObjects as stacks of inactive instances. The Add
 * methods prefill a pool by instantiating the prefab from
 * wqLocalSingletonBehaviour<ObjectsManager>.I and deactivating it. The Get methods reuse a pooled
 * instance, or instantiate a new one when the stack is empty, and then raise the matching
 * activation event. The Destroy methods call the unit's Disable, deactivate it and push it back
 * for reuse. Clear only empties both stacks and does not destroy the objects they held.
 */
using System.Collections;
using System.Collections.Generic;
using TimeManagerEngine;
using System;

namespace DDay
{
	/// <summary>
	/// Сделполнительный класс для пулинга мобов. Используется вместо ResourcesLoader в DDTutorialImplementation\Implementation21. Сделано по аналогии.
	/// </summary>
	public class DDObjectsPool : UnityEngine.MonoBehaviour
	{
		#region ObjectBING
		/// <summary>
		/// Raised on every Get call, whether the object came from the pool or was just created;
		/// subscribers receive a fixed tag string.
		/// </summary>
		public static event Action<string> ClawActivate;
		public static event Action<string> LizardActivate;
		#endregion

		#region Claw Manager methods
		private static Stack<UnityEngine.GameObject> _claw = new Stack<UnityEngine.GameObject>();
		private static Stack<UnityEngine.GameObject> _gremlin = new Stack<UnityEngine.GameObject>();

		public static void Clear()
		{
			_claw.Clear();
			_gremlin.Clear();
		}

		public static UnityEngine.GameObject GetClaw()
		{
			UnityEngine.GameObject _cl;
			if(_claw.Count>0)
			{
				_cl = _claw.Pop();
				// Pooled objects are kept inactive, so they must be reactivated before they are
				// handed out.
				_cl.SetActive(true);
			}
			else
				_cl = UnityEngine.GameObject.Instantiate(wqLocalSingletonBehaviour<ObjectsManager>.I.prefab_claw);
			
			#region OBJECT BIND
			if (ClawActivate != null)
				ClawActivate("ClawActivation");
            #endregion

			return _cl;
		}

		public static void AddClaw()
		{
			UnityEngine.GameObject _cl = UnityEngine.GameObject.Instantiate(wqLocalSingletonBehaviour<ObjectsManager>.I.prefab_claw);
			_cl.SetActive(false);
			_claw.Push(_cl);
		}

		public static void DestroyClaw(UnityEngine.GameObject claw)
		{
			claw.GetComponent<DDClaw>().Disable();
			claw.SetActive(false);
			_claw.Push(claw);
		}
		#endregion

		#region Gremlin Manager methods
		public static UnityEngine.GameObject GetGremlin()
		{
			UnityEngine.GameObject _gr;
			if(_gremlin.Count>0)
			{
				_gr = _gremlin.Pop();
				_gr.SetActive(true);
			}
			else
				_gr = UnityEngine.GameObject.Instantiate(wqLocalSingletonBehaviour<ObjectsManager>.I.prefab_gremlin);
			
				#region OBJECT BIND
				if (LizardActivate != null)
					LizardActivate("LizardActivation");
				#endregion
			
			
			return _gr;
		}

		public static void AddGremlin()
		{
			UnityEngine.GameObject _gr = UnityEngine.GameObject.Instantiate(wqLocalSingletonBehaviour<ObjectsManager>.I.prefab_gremlin);
			_gr.SetActive(false);
			_gremlin.Push(_gr);
		}

		public static void DestroyGremlin(UnityEngine.GameObject gremlin)
		{
			gremlin.GetComponent<Gremlin>().Disable();
			gremlin.SetActive(false);
			_gremlin.Push(gremlin);
		}
		#endregion
	}
}
