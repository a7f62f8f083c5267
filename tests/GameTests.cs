using System.Collections.Generic;
using UnityEngine;
using Xunit;

// The scripts' jobs, run by the stand-in's frame step. Its state is static, so the tests of this
// one class run one after another.
public class GameTests {
	[Fact]
	public void MovingTileWalksItsWayPointsInOrderAndWaitsAtEach() {
		Engine.loader = null;
		Engine.Load("Test");
		MovingTileScript tile = new GameObject("Tile").AddComponent<MovingTileScript>();
		tile.wayPoints = new List<Vector3> { new Vector3(0, 0, 0), new Vector3(1, 0, 0), new Vector3(1, 0, 1) };
		tile.waitTime = 0.5f;
		List<int> stops = new List<int>();
		int still = 0;
		for (int frame = 0; frame < 400; frame++) {
			Vector3 before = tile.transform.position;
			Engine.Step();
			if (Vector3.Distance(before, tile.transform.position) > 0) {
				if (still > 0) {
					stops.Add(tile.wayPoints.FindIndex(point => Vector3.Distance(point, before) < 0.05f));
					Assert.InRange(still, 25, 27);
				}
				still = 0;
			} else
				still++;
		}
		Assert.Equal(new[] { 0, 1, 2, 0, 1 }, stops.GetRange(0, 5));
	}
}
