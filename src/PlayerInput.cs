/*
 * Passes gas and brake press and release calls straight to the inspector-assigned vehicle manager,
 * keeping no state of its own.
 */
using UnityEngine;

public class PlayerInput : MonoBehaviour
{
    [SerializeField]
    private VehicleManager vehicleManager;

    void Update()
    {

    }

    public void GasDown()
    {
        vehicleManager.Gas();
    }
    public void GasRelease()
    {
        vehicleManager.ReleaseGas();
    }

    public void BrakeDown()
    {
        vehicleManager.Brake();
    }

    public void BrakeRelease()
    {
        vehicleManager.ReleaseBrake();
    }
}
