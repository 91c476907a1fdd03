/*
 * Entity that, on Enter, runs the base entry and then sets the "Base Layer.Enter" trigger on its
 * state.
 */
using DeLog;
using UnityEngine;

public class LogoEntity : Entity {

	public LogoEntity () {
	
	}
	
	public override void Enter () {
		base.Enter();
		
		this.state.SetTrigger("Base Layer.Enter");
	}
	
	
}
