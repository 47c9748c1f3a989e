using System;
using UnityEngine;
using Object = UnityEngine.Object;

namespace SelriRo.Game {
	public interface IAnimationProcess {
		event Action OnAnimationFinished;
		void Initialize();
		void Start();
		void Destroy();
	}

	public interface IInterpolated {
		string Text { get; set; }
	}

	public interface IOrderedPanel {
		UIPanel Panel { get; }
		int StartDepth { get; set; }
		int LastDepth { get; }
	}

	public interface IPlanetsWheel {
		bool IsMoving { get; }
		void TurnRight();
		void TurnLeft();
	}

	/// <summary>
	/// Planets are IDisposable, so whoever creates one is responsible for calling Dispose.
	/// </summary>
	public interface IWheelPlanet : IDisposable {
		Transform Transform { get; }
		int Index { get; }
		bool IsMoving { get; }
		PlanetSlot TargetSlot { get; }
		void MoveToSlot(PlanetSlot slot, float duration);
	}

	public interface IBattleResultWindow {
		void Initialize(GameObject prefab, bool instantiate);
		void SetEarnedExperience(int earned);
		void SetBonusUnibucks(int earned);
		void SetBonusExperience(int earned);
		void SetBonusScore(int earned);
		void Destroy();
	}

	/// <summary>
	/// This does not extend IBattleResultWindow, so a window with the currium bonus implements both
	/// interfaces.
	/// </summary>
	public interface IBattleResultWindowWithCurriumBonus {
		void SetBonusCurrium(int earned, bool visibility);
	}
}
