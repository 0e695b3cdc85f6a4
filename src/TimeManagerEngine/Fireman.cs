using DDay;

namespace TimeManagerEngine
{
	/// <summary>
	/// A raptor of the firemen's house: drives away the claw or the lizard it is sent to.
	/// </summary>
	public class Fireman : Unit
	{
		public override void StartRunToWorkObject(BaseObject objTowork)
		{
			if (objTowork is DDClaw)
				(objTowork as DDClaw).PrepareForFireman();
			else if (objTowork is Gremlin)
				(objTowork as Gremlin).PrepareForFireman();
			base.StartRunToWorkObject(objTowork);
		}

		protected override void OnWorkObjectReached()
		{
			if (target is DDClaw)
				(target as DDClaw).FiremanReached(this);
			else if (target is Gremlin)
				(target as Gremlin).FiremanReached(this);
			base.OnWorkObjectReached();
		}

		/// <summary>
		/// The claw has stopped before the fireman: it turns to the claw for the fight.
		/// </summary>
		public void OnClawReached(DDClaw claw)
		{
			LookAt(claw.transform.position);
		}

		protected override void OnWorkComplete()
		{
			if (target is DDClaw)
				(target as DDClaw).RunToDie();
			else if (target is Gremlin)
				(target as Gremlin).RunToDie();
			base.OnWorkComplete();
		}
	}
}
