/*
 * Checks the scene components by building bare objects with Make, wiring their public fields,
 * advancing the shared host clock with Host.Frame or Run, and then reading transforms, materials,
 * ranges, shadow vertices, drawn lines, GUI labels and the captured log. Vectors are compared with
 * Near, which allows a distance of 1e-3 so that rounding in rotations does not fail a test.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class ComponentTests : SceneTest
{
	static void Near(Vector3 expected, Vector3 actual)
	{
		Assert.True((expected - actual).magnitude < 1e-3f, "expected " + expected + ", got " + actual);
	}

	[Fact]
	public void AlignTurnsAndMovesTheDestination()
	{
		// dst sits at (5,0,0) and src at the origin turned 30 degrees, yet dst is expected to face
		// +x: the facing comes from the line from src to dst, not from src's turn, and
		// AlignBothUsingPosition then gives src that same facing.
		GameObject dst = Make("dst", null, 5), src = Make("src");
		src.transform.rotation = Quaternion.Euler(0, 30, 0);
		Align.AlignUsingPosition(dst, src);
		Near(new Vector3(1, 0, 0), dst.transform.forward);
		Align.AlignBothUsingPosition(dst, src);
		Near(new Vector3(1, 0, 0), src.transform.forward);
		src.transform.rotation = Quaternion.Euler(0, 30, 0);
		Align.AlignDirection(dst, src);
		Near(src.transform.forward, dst.transform.forward);
		// After AlignPosition both objects share one position, so the last AlignUsingPosition has
		// no offset to work from and is expected to copy src's 10-degree pitch instead.
		Align.AlignPosition(dst, src);
		Near(src.transform.position, dst.transform.position);
		src.transform.rotation = Quaternion.Euler(10, 0, 0);
		Align.AlignUsingPosition(dst, src);
		Near(src.transform.forward, dst.transform.forward);
	}

	[Fact]
	public void AlwaysAlignFollowsTheSourceEachFrame()
	{
		// Worked case: src turned 90 degrees faces (1,0,0), which facing copies, while away at
		// (0,0,5) looks along the line from src at the origin, (0,0,1); once src is turned 180
		// degrees and moved to (0,0,10), both give (0,0,-1), the second because away now lies
		// behind src.
		GameObject src = Make("src"), facing = Make("facing"), away = Make("away", null, 0, 0, 5);
		AlwaysAlignDirection direction = facing.AddComponent<AlwaysAlignDirection>();
		direction._srcObject = src;
		direction._dstObject = facing;
		AlwaysAlignUsingPosition position = away.AddComponent<AlwaysAlignUsingPosition>();
		position._srcObject = src;
		position._dstObject = away;
		src.transform.rotation = Quaternion.Euler(0, 90, 0);
		Host.Frame(0.1f);
		Near(new Vector3(1, 0, 0), facing.transform.forward);
		Near(new Vector3(0, 0, 1), away.transform.forward);
		src.transform.rotation = Quaternion.Euler(0, 180, 0);
		src.transform.position = new Vector3(0, 0, 10);
		Host.Frame(0.1f);
		Near(new Vector3(0, 0, -1), facing.transform.forward);
		Near(new Vector3(0, 0, -1), away.transform.forward);
	}

	[Fact]
	public void MissingObjectsAreLoggedAndTheFrameGoesOn()
	{
		// None of these components gets its objects or its needed Projector or Light, so each logs
		// an error; LocalRotate still turns 90 degrees in the one-second frame, from +z to
		// (1,0,0), which shows the frame goes on after those errors.
		Make("align").AddComponent<AlwaysAlignUsingPosition>();
		Make("shadow").AddComponent<AnimatedBlobShadow>();
		Make("cookie").AddComponent<AnimatedLightCookie>();
		LocalRotate turn = Make("turn").AddComponent<LocalRotate>();
		turn._axisOfRotation = Vector3.up;
		turn._degreesPerSecond = 90;
		Host.Frame(1);
		Assert.Contains("invalid source object", log.ToString());
		Assert.Contains("invalid destination object", log.ToString());
		Assert.Contains("missing Projector component", log.ToString());
		Assert.Contains("missing Light component", log.ToString());
		Near(new Vector3(1, 0, 0), turn.transform.forward);
	}

	[Fact]
	public void BlobShadowsAndLightCookiesCycleTheirFrames()
	{
		Material[] materials = { new Material(), new Material(), new Material() };
		Texture[] cookies = { new Texture(), new Texture(), new Texture() };
		GameObject light = Make("light", null, 3, 0, 4), blob = Make("blob");
		Projector projector = blob.AddComponent<Projector>();
		AnimatedBlobShadow shadow = blob.AddComponent<AnimatedBlobShadow>();
		shadow._materials = materials;
		AnimatedLightCookie cookie = light.AddComponent<AnimatedLightCookie>();
		cookie._cookieTextures = cookies;
		Projector aligned = Make("aligned").AddComponent<Projector>();
		AnimatedBlobShadowAlign align = Make("align").AddComponent<AnimatedBlobShadowAlign>();
		align._materials = materials;
		// The cookie component and this Light share one object, so the cookie textures it cycles
		// are read back through align._lightSource.
		align._lightSource = light.AddComponent<Light>();
		align._blobShadowProjector = aligned;
		shadow._animationInterval = cookie._animationInterval = align._animationInterval = 0.1;
		shadow._numAnimationFrames = cookie._numAnimationFrames = align._numAnimationFrames = 3;
		// With 0.06 frames and a 0.1 interval the index steps on every second frame: 0.06 gives 0,
		// 0.12 gives 1, and so on, wrapping from 2 back to 0 on the sixth frame.
		foreach (int expected in new[] { 0, 1, 1, 2, 2, 0 })
		{
			Host.Frame(0.06f);
			Assert.Same(materials[expected], projector.material);
			Assert.Same(cookies[expected], align._lightSource.cookie);
			Assert.Same(materials[expected], aligned.material);
		}
		// The light is at (3,0,4) and the aligned projector at the origin; (-0.6,0,-0.8) is
		// (-3,0,-4) divided by its length 5, so both are expected to face from the light toward
		// the origin.
		Near(new Vector3(-0.6f, 0, -0.8f), aligned.transform.forward);
		Near(new Vector3(-0.6f, 0, -0.8f), light.transform.forward);
	}

	[Fact]
	public void RangesClampToTheSurfaceAhead()
	{
		Light light = Make("light").AddComponent<Light>();
		light.gameObject.AddComponent<ClampLightRange>();
		Projector projector = Make("projector").AddComponent<Projector>();
		projector.gameObject.AddComponent<ClampProjectorRange>();
		Host.Frame(0.1f);
		Assert.Equal(100, light.range);
		Assert.Equal(0.001f, projector.nearClipPlane);
		Assert.Equal(100, projector.farClipPlane);
		// The wall lies on +z, the way an unturned object faces, so both clamps now reach it and
		// take its distance 10.5.
		GameObject wall = Make("wall", null, 0, 0, 10.5f);
		wall.AddComponent<BoxCollider>();
		Host.Frame(0.1f);
		Assert.Equal(10.5f, light.range, 3);
		Assert.Equal(10.5f, projector.farClipPlane, 3);
		wall.transform.position = new Vector3(0, 0, 2.5f);
		Host.Frame(0.1f);
		// With the wall at 2.5 the projector's far plane follows it, while the light range is
		// expected to be 4, not 2.5, so the two clamps differ for a near surface.
		Assert.Equal(4, light.range, 3);
		Assert.Equal(2.5f, projector.farClipPlane, 3);
		// Turned 180 degrees, both face -z, away from the wall, and fall back to 100.
		light.transform.rotation = projector.transform.rotation = Quaternion.Euler(0, 180, 0);
		Host.Frame(0.1f);
		Assert.Equal(100, light.range);
		Assert.Equal(100, projector.farClipPlane);
	}

	[Fact]
	public void PlanarShadowProjectsTheOccluderOntoTheGround()
	{
		Vector3[] vertices = { new Vector3(0, 0, 0), new Vector3(1, 0, 0), new Vector3(0, 1, 1) };
		GameObject occluder = Make("occluder", null, 1, 5, 2), shadow = Make("shadow"), bad = Make("bad");
		occluder.transform.rotation = Quaternion.Euler(0, 90, 0);
		occluder.transform.localScale = new Vector3(2, 2, 2);
		occluder.AddComponent<MeshFilter>().mesh.vertices = vertices;
		occluder.AddComponent<Renderer>();
		shadow.AddComponent<MeshFilter>().mesh.vertices = new Vector3[3];
		bad.AddComponent<MeshFilter>();
		Light light = Make("light", null, 1, 20, 2).AddComponent<Light>();
		light.range = 100;
		PlanarShadow planar = occluder.AddComponent<PlanarShadow>();
		planar._occluderGameObject = occluder;
		planar._shadowGameObject = shadow;
		planar._receiverPlaneGameObject = Make("ground");
		planar._lightSource = light;
		// mismatched pairs the occluder's three vertices with a MeshFilter whose mesh was never
		// given vertices, which produces the size error checked after the loop.
		PlanarShadow mismatched = Make("mismatched").AddComponent<PlanarShadow>();
		mismatched._occluderGameObject = occluder;
		mismatched._shadowGameObject = bad;
		// For both a point and a directional light pointing straight down (pitch 90), the shadow
		// mesh is expected to hold each occluder vertex dropped to y 0.01 over the ground at the
		// origin.
		foreach (LightType type in new[] { LightType.Point, LightType.Directional })
		{
			light.type = type;
			light.transform.rotation = Quaternion.Euler(90, 0, 0);
			Host.Frame(0.1f);
			Vector3[] cast = shadow.GetComponent<MeshFilter>().mesh.vertices;
			for (int i = 0; i < 3; i++)
			{
				// Vertex (1,0,0) turned 90 degrees becomes (0,0,-1), doubled (0,0,-2), offset by
				// (1,5,2) gives (1,5,0), so its shadow vertex is expected at (1,0.01,0).
				Vector3 world = occluder.transform.TransformPoint(vertices[i]);
				Near(new Vector3(world.x, 0.01f, world.z), cast[i]);
			}
			Assert.True(shadow.activeSelf);
		}
		Assert.Contains("Shadow mesh needs to be the same size as the original mesh!", log.ToString());
		// Pitch -90 points the light up, away from the ground, and the shadow object is expected
		// to be turned off.
		light.transform.rotation = Quaternion.Euler(-90, 0, 0);
		Host.Frame(0.1f);
		Assert.False(shadow.activeSelf);
	}

	[Fact]
	public void DebugLineRunsFromAToB()
	{
		DebugLineBetwenObjects line = Make("line").AddComponent<DebugLineBetwenObjects>();
		line._objectA = Make("A", null, 1, 2, 3);
		line._objectB = Make("B", null, 4, 5, 6);
		Host.Frame(0.1f);
		line._objectB.transform.position = new Vector3(7, 8, 9);
		Host.Frame(0.1f);
		// Only one line is expected, with B's moved position, so the line from the first frame is
		// not among Debug.lines after the second.
		Assert.Equal(new[] { new Vector3(1, 2, 3), new Vector3(7, 8, 9) }, Debug.lines.Single());
	}

	[Fact]
	public void FlightMoveFliesAtTheTakeoffSpeedThenClimbsAndTurns()
	{
		FlightMove flight = Make("plane").AddComponent<FlightMove>();
		Input.axes["Jump"] = 1;
		Host.Frame(0.1f);
		// Jump reads as held because its axis is non-zero; over one more second of 0.1 frames the
		// plane covers 10 units along +z.
		Run(1);
		Near(new Vector3(0, 0, 10), flight.transform.position);
		Assert.Contains("takeoff10", GUI.labels);
		Input.axes["Jump"] = 0;
		// Lifted to y 200 with Jump released, the plane is expected to cover 100 units in one
		// second.
		flight.transform.position = new Vector3(0, 200, 0);
		Host.Frame(0.1f);
		Vector3 start = flight.transform.position;
		Run(1);
		Near(start + new Vector3(0, 0, 100), flight.transform.position);
		Input.axes["Vertical"] = 1;
		Run(50);
		// With no turn yet, a quaternion x near -0.5 is a pitch of about 60 degrees nose up (sin
		// 30 = 0.5), matching forward.y of about 0.87; 50 seconds of climbing settles there.
		Assert.InRange(flight.transform.rotation.x, -0.51f, -0.5f);
		Assert.True(flight.transform.forward.y > 0.8f);
		Input.axes["Vertical"] = 0;
		Input.axes["Horizontal"] = 1;
		Run(1);
		Assert.True(flight.transform.forward.x > 0.1f);
		Input.axes["Horizontal"] = -1;
		Run(2);
		Assert.True(flight.transform.forward.x < -0.1f);
		Input.axes["Horizontal"] = 0;
		Input.axes["Vertical"] = -1;
		Run(100);
		// 100 seconds of diving is expected to settle at the mirrored value, about 60 degrees nose
		// down.
		Assert.InRange(flight.transform.rotation.x, 0.5f, 0.51f);
	}

	[Fact]
	public void FlightMoveOldRollsTheRunwayThenTakesOffAndSteers()
	{
		GameObject plane = Make("plane");
		plane.AddComponent<Rigidbody>();
		FlightMove_old flight = plane.AddComponent<FlightMove_old>();
		flight.wheelFL = Make("FL", plane).AddComponent<WheelCollider>();
		flight.wheelRL = Make("RL", plane).AddComponent<WheelCollider>();
		flight.wheelRR = Make("RR", plane).AddComponent<WheelCollider>();
		// Half throttle drives all three wheels with a torque of 750 and keeps the plane on the
		// ground through 29.5 seconds; one more second takes it off with a pitch a little under
		// 360, that is, just nose up.
		Input.axes["Vertical"] = 0.5f;
		Run(29.5f);
		Assert.False(flight.isFlightTakeOff);
		Assert.All(new[] { flight.wheelFL, flight.wheelRL, flight.wheelRR }, wheel => Assert.Equal(750, wheel.motorTorque));
		Run(1);
		Assert.True(flight.isFlightTakeOff);
		Assert.True(plane.transform.localEulerAngles.x > 358);
		Assert.True(plane.transform.position.z > 0);
		Input.axes["Vertical"] = 0;
		Input.axes["Horizontal"] = 1;
		Run(1);
		// One second of full right turn gives 9 degrees of heading; two seconds left then give 9 -
		// 18 = -9, which localEulerAngles reports as 351.
		Assert.Equal(9, plane.transform.localEulerAngles.y, 2);
		Input.axes["Horizontal"] = -1;
		Run(2);
		Assert.Equal(351, plane.transform.localEulerAngles.y, 2);
		Assert.Equal(new[] { plane.transform.position.y.ToString(), "CurrentSpeed0" }, GUI.labels);
	}
}
