using System;
using UnityEngine;

/// <summary>
/// The player's vehicle: the pedals drive it along x while it is active and not paused. After SetRunComplete it brakes
/// to a halt and raises Stopped once.
/// </summary>
public class VehicleManager : MonoBehaviour
{
	public event Action Stopped;
	public event Action UpsideDown;

	[SerializeField]
	private float m_topSpeed = 10f;

	[SerializeField]
	private float m_acceleration = 5f;

	[SerializeField]
	private float m_braking = 15f;

	private GamePlayerService m_gamePlayerService;
	private bool m_isGasDown;
	private bool m_isBrakeDown;
	private bool m_isPaused;
	private bool m_isRunComplete;
	private bool m_wasUpsideDown;

	/// <summary>
	/// Whether the player controls the vehicle.
	/// </summary>
	public bool IsActive { get; set; }

	public float Speed { get; private set; }

	/// <summary>
	/// The player's level when the run was set up; each level above 1 adds a tenth to the top speed.
	/// </summary>
	public int UpgradeLevel { get; private set; } = 1;

	private void Awake()
	{
		m_gamePlayerService = ServiceLocator.GetService<GamePlayerService>();
	}

	public void Gas()
	{
		m_isGasDown = true;
	}

	public void ReleaseGas()
	{
		m_isGasDown = false;
	}

	public void Brake()
	{
		m_isBrakeDown = true;
	}

	public void ReleaseBrake()
	{
		m_isBrakeDown = false;
	}

	public bool IsUpsideDownOnTheRoad()
	{
		return transform.up.y < 0f;
	}

	public void Pause()
	{
		m_isPaused = true;
	}

	public void UnPause()
	{
		m_isPaused = false;
	}

	/// <summary>
	/// Back at rest, upright, at the start, with the pedals up.
	/// </summary>
	public void Reset()
	{
		Speed = 0f;
		m_isGasDown = false;
		m_isBrakeDown = false;
		m_isRunComplete = false;
		m_wasUpsideDown = false;
		transform.position = Vector3.zero;
		transform.localRotation = Quaternion.identity;
	}

	public void SetRunComplete()
	{
		m_isRunComplete = true;
	}

	/// <summary>
	/// Sets the vehicle up for a new run at the player's level, reset to the start.
	/// </summary>
	public void SetUpgradeLevel(WorkOrderData a_workOrder)
	{
		Reset();
		UpgradeLevel = m_gamePlayerService.GetPlayerLevel();
	}

	private void Update()
	{
		if (m_isPaused)
		{
			return;
		}

		bool t_isDriving = IsActive && !m_isRunComplete && m_isGasDown && !m_isBrakeDown;
		float t_topSpeed = m_topSpeed * (1f + 0.1f * (UpgradeLevel - 1));
		float t_deceleration = m_isBrakeDown || m_isRunComplete ? m_braking : m_acceleration;
		Speed = t_isDriving ? Mathf.Clamp(Speed + m_acceleration * Time.deltaTime, 0f, t_topSpeed) : Mathf.Clamp(Speed - t_deceleration * Time.deltaTime, 0f, Speed);
		transform.position = transform.position + Vector3.right * (Speed * Time.deltaTime);

		if (m_isRunComplete && Speed <= 0f)
		{
			m_isRunComplete = false;
			if (Stopped != null)
			{
				Stopped();
			}
		}

		bool t_isUpsideDown = IsUpsideDownOnTheRoad();
		if (t_isUpsideDown && !m_wasUpsideDown && IsActive && UpsideDown != null)
		{
			UpsideDown();
		}
		m_wasUpsideDown = t_isUpsideDown;
	}
}
