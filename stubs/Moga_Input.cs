// A plain stand-in for the Moga_Input game-controller plug-in and the ImmersiveMode plug-in,
// written for this project. Moga_Input hands every query on to UnityEngine.Input; the controller
// and the phone's system bars are devices that are not here.
using UnityEngine;

public static class Moga_Input
{
	public static Vector3 acceleration
	{
		get { return Input.acceleration; }
	}

	public static DeviceOrientation deviceOrientation
	{
		get { return Input.deviceOrientation; }
	}

	public static Vector3 mousePosition
	{
		get { return Input.mousePosition; }
	}

	public static int touchCount
	{
		get { return Input.touchCount; }
	}

	public static float GetAxisRaw(string axisName)
	{
		return Input.GetAxisRaw(axisName);
	}

	public static bool GetKey(KeyCode key)
	{
		return Input.GetKey(key);
	}

	public static bool GetKeyDown(KeyCode key)
	{
		return Input.GetKeyDown(key);
	}

	public static bool GetMouseButton(int button)
	{
		return Input.GetMouseButton(button);
	}

	public static bool GetMouseButtonDown(int button)
	{
		return Input.GetMouseButtonDown(button);
	}

	public static bool GetMouseButtonUp(int button)
	{
		return Input.GetMouseButtonUp(button);
	}

	public static Touch GetTouch(int index)
	{
		return Input.GetTouch(index);
	}

	public static void RegisterMogaController()
	{
		// No controller service to register with: gamepad buttons arrive through Input.
	}
}

public static class ImmersiveMode
{
	public static void AddCurrentActivity()
	{
		// No phone system bars to hide.
	}
}
