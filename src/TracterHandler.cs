/*
 * Tracks the tractor's fuel and shows it in a text field.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

[Serializable]
public class TracterHandler : MonoBehaviour
{
    public GamePlayController gController;

    public Text FuelText;

    public float Fuel;

    public virtual void Start()
    {
        FuelText.text = Fuel.ToString();
    }

    public virtual void FuelComsumption()
    {
        // Fuel drops 0.5 per call while positive, so it can show a negative value once. The next
        // call clamps it to 0 and calls OutOfFuel, as does every call after.
        if (Fuel > 0f)
        {
            Fuel -= 0.5f;
        }
        else
        {
            Fuel = 0f;
            gController.OutOfFuel();
        }
        FuelText.text = Fuel.ToString();
    }

    public virtual void FuelStaticConsumption()
    {
        Fuel -= 0.1f;
    }

    public virtual void FixedUpdate()
    {
    }

    public virtual void GetNeedleAngle()
    {
    }

    public virtual void GetFuelPercentage()
    {
    }
}
