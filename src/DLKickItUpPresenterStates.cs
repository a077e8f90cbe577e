/// <summary>
/// Three presenter states: building progress, challenge issued and level-up transition. Each
/// constructor and hook has an empty body, so entering, updating or exiting any of them has no
/// effect.
/// </summary>
public class DLKickItUpPresenterStateBuildingProgress : DLKickItUpPresenterState {
	public DLKickItUpPresenterStateBuildingProgress() {
		
	}
	
	public void EnterState() { }
	public void UpdateForTime() { }
	public void ExitState() { }
}

public class DLKickItUpPresenterStateChallengeIssued : DLKickItUpPresenterState {
	public DLKickItUpPresenterStateChallengeIssued() {
		
	}
	
	public void EnterState() { }
	public void UpdateForTime() { }
	public void ExitState() { }
}

public class DLKickItUpPresenterStateLevelUpTransition : DLKickItUpPresenterState {
	public DLKickItUpPresenterStateLevelUpTransition() {
		
	}
	
	public void EnterState() { }
	public void UpdateForTime() { }
	public void ExitState() { }
}
