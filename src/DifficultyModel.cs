/*
 * Collects the level configs among its children and picks the current one from the play difficulty
 * held by GamePlayModel.
 */
using UnityEngine;
using System.Collections.Generic;

public class DifficultyModel : MonoBehaviour, IModel {
	private Dictionary<DifficultyLevel, DifficultyLevelConfig> levelConfigs;

	public DifficultyLevel CurrentLevel {
		get;
		private set;
	}

	public DifficultyLevelConfig CurrentLevelConfig {
		get {
			return levelConfigs[CurrentLevel];
		}
	}
	
	private void Awake() {
		levelConfigs = new Dictionary<DifficultyLevel, DifficultyLevelConfig>();
		
		DifficultyLevelConfig[] configs = GetComponentsInChildren<DifficultyLevelConfig>();
		foreach( DifficultyLevelConfig config in configs ) {
			// A duplicate level among the children makes Add throw.
			levelConfigs.Add( config.level, config );
		}

		// CurrentLevelConfig throws if no child config exists for this level.
		CurrentLevel = (DifficultyLevel)ServiceLocator.Get.GetService<GamePlayModel>().Difficulty.DifficultyLevel;
	}
}
