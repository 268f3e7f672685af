/*
 * Exercises single scripts without loading a scene. Each test adds scripts to bare GameObjects
 * with Add, wires their fields by hand, advances time with Frames (0.02 s a step unless given) or
 * EngineLoop.Step, and checks fields, transforms, prefs or console output.
 */
using UnityEngine;
using Xunit;

public class ComponentTests : EngineTest
{
	[Fact]
	public void ArrowsSteerTheVehicleAndReturnToZeroInStep()
	{
		var car = Add<CarMain>(new GameObject("Tractor"));
		var left = Add<ArrowControl>(new GameObject("Left"));
		var right = Add<ArrowControl>(new GameObject("Right"));
		left.InputController = right.InputController = car.gameObject;
		left.TheOtherArrow = right.gameObject;
		right.TheOtherArrow = left.gameObject;
		left.DestinValue = -1;
		right.DestinValue = 1;

		// 25 frames are 0.5 s and give 0.5, and 40 more give exactly 1, so the input climbs one
		// unit a second and stops at DestinValue.
		right.gameObject.SendMessage("ButtonPressed");
		Frames(25);
		Assert.Equal(0.5f, car.horizontalInput, 3);
		Frames(40);
		Assert.Equal(1f, car.horizontalInput);

		// After release the input falls at the same rate, 1 − 0.4 = 0.6 after 20 frames, with the
		// left arrow's value kept equal to the right's, and it ends at 0 with RecentReleased
		// cleared.
		right.gameObject.SendMessage("ButtonReleased");
		Frames(20);
		Assert.Equal(0.6f, car.horizontalInput, 3);
		Assert.Equal(right.value, left.value);
		Frames(40);
		Assert.Equal(0f, car.horizontalInput);
		Assert.False(right.RecentReleased);
		Assert.Equal(0f, left.value);

		// Releasing an arrow that is not held leaves it idle, and left then reaches −0.2 in 0.2 s.
		right.gameObject.SendMessage("ButtonReleased");
		left.gameObject.SendMessage("ButtonPressed");
		Assert.False(right.Pressed);
		Assert.False(right.RecentReleased);
		Frames(10);
		Assert.Equal(-0.2f, car.horizontalInput, 3);
	}

	[Fact]
	public void ScrollUVOffsetFollowsTimeTimesSpeed()
	{
		var water = new GameObject("Water");
		var renderer = Add<Renderer>(water);
		// Ten 0.1 s frames make one second, so y is 0.25 × 1, while x expects 0.5 with its speed
		// left unset.
		Add<ScrollUV>(water).scrollSpeed_Y = 0.25f;
		Frames(10, 0.1f);
		Assert.Equal(0.5f, renderer.material.mainTextureOffset.x, 3);
		Assert.Equal(0.25f, renderer.material.mainTextureOffset.y, 3);
	}

	[Fact]
	public void WheelTurnsWithRpmAndSitsAtSuspensionDistance()
	{
		var colliderObject = new GameObject("WheelCollider");
		colliderObject.transform.position = new Vector3(3, 2, 0);
		var collider = Add<WheelCollider>(colliderObject);
		// 60 rpm is 360° a second, so the 0.25 s step turns the wheel 90° about x and its up
		// vector moves from y to z. The wheel sits 0.5 below the collider, at y 2 − 0.5 = 1.5.
		collider.rpm = 60;
		collider.suspensionDistance = 0.5f;
		var wheel = new GameObject("Wheel");
		Add<WheelColliderSync>(wheel).TyreWheelColliderGameObject = colliderObject;

		EngineLoop.Step(0.25f);

		Assert.Equal(1.5f, wheel.transform.position.y, 3);
		Assert.Equal(3f, wheel.transform.position.x, 3);
		Assert.Equal(0f, wheel.transform.up.y, 3);
		Assert.Equal(1f, wheel.transform.up.z, 3);
	}

	[Fact]
	public void TimedObjectIsDestroyedAfterTimeOutAndLeavesItsChildren()
	{
		var smoke = new GameObject("Smoke");
		var child = new GameObject("Puff");
		child.transform.parent = smoke.transform;
		var destructor = Add<TimedObjectDestructor>(smoke);
		destructor.detachChildren = true;
		// The object survives 0.92 s of game time and is gone by 1.12 s, leaving the child alive
		// and parentless.
		Frames(1);
		EngineLoop.Step(0.9f);
		Assert.True(smoke);
		EngineLoop.Step(0.2f);
		Assert.False(smoke);
		Assert.True(child);
		Assert.Null(child.transform.parent);
	}

	[Fact]
	public void CreateAudioSourceMakesAStoppedLinearSourceAndResetAllClearsFirstTime()
	{
		var clip = new AudioClip();
		var source = GameConstants.CreateAudioSource(clip, new GameObject("Sound"));
		Assert.Same(clip, source.clip);
		Assert.False(source.playOnAwake);
		Assert.False(source.loop);
		Assert.Equal(AudioRolloffMode.Linear, source.rolloffMode);
		Assert.Same(source, source.gameObject.GetComponent<AudioSource>());

		PlayerPrefs.SetInt("FirstTime", 1);
		new GameConstants().ResetAll();
		Assert.Equal(0, PlayerPrefs.GetInt("FirstTime"));
	}

	[Fact]
	public void HerdDrawsItsRoamingAreaAsABlueWireCube()
	{
		var herd = Add<HerdSimController>(new GameObject("Herd"));
		herd.transform.position = new Vector3(1, 0, 2);
		// The gizmo cube is centred on the herd and is twice the roaming area, so 5 × 2 = 10.
		herd._roamingArea = new Vector3(5, 1, 5);
		var drawn = Output(() => herd.gameObject.SendMessage("OnDrawGizmos"));
		Assert.Contains("wire cube at (1, 0, 2) of size (10, 2, 10)", drawn);
		Assert.Equal(Color.blue, Gizmos.color);
	}
}
