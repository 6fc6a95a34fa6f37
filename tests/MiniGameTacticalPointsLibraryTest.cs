/*
 * Checks a tactical point library loaded from a fixed unit-test database, along with the
 * per-difficulty index tables it builds. The first group feeds hand-made from/to intervals to
 * TacticalPointKindIndices and compares the adjacency array it derives. The middle groups load the
 * library and check counts by kind and difficulty range, the ordering of each kind's points by
 * difficulty, lookup by position, and random picks, some with GameRandom.random swapped for a
 * DummyRandom. The last test drives the static InsertIndicesForTacticalPoint on per-kind index
 * lists. Every hard-coded count here depends on the exact contents of the database at
 * TacticalPointsDbUnitTestPath.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using NUnit.Framework;
using UnityEngine;

using Logic;
using Store;
using Store.Models;
using Windows;

[TestFixture(true)]
public class MiniGameTacticalPointsLibraryTest : BaseTest
{
	/// <summary>
	/// Resource path of the database every library test loads; the counts asserted below (34
	/// points, 21 Shelters and so on) hold only for its current contents.
	/// </summary>
	const string TacticalPointsDbUnitTestPath = "Database/System/TacticalPoints/Library/UnitTest/UnitTestTPsLibrary";

	private MiniGameDatabaseEntry[] _entires;

	// NUnit makes the fixture with the argument of [TestFixture(true)], so it needs this constructor.
	public MiniGameTacticalPointsLibraryTest(bool isInitGame)
	{
		IsInitGame = isInitGame;
	}

	[SetUp]
	public override void SetupTest()
	{
		// Replaces the value passed to the constructor, so base.SetupTest always runs with
		// IsInitGame false for this fixture.
		IsInitGame = false;
		
		base.SetupTest();
	}


	[TearDown]
	public override void FinalizeTest()
	{
		base.FinalizeTest();
	}

	// TacticalPointKindIndicesTest

	private static readonly string[] DifficultiesNames = Enum.GetNames(typeof(EGameLevel));


	/// <summary>
	/// Input interval for one difficulty: fromIndex and toIndex are inclusive global positions,
	/// written into slots difficulty*2 and difficulty*2+1 of the array handed to
	/// TacticalPointKindIndices.
	/// </summary>
	private class TPDifficulty {
		public TPDifficulty(EGameLevel difficulty, int fromIndex, int toIndex)
		{
			this.difficulty = difficulty;
			this.fromIndex = fromIndex;
			this.toIndex = toIndex;
		}

		public EGameLevel difficulty;
		public int fromIndex;
		public int toIndex;
	}

	[Test]
	public void TacticalPointKindIndicesAdjacentDifficulties()
	{
		// The expected array has two slots per difficulty. The even slot holds the even slot index
		// of the next difficulty that has points, and the odd slot holds the point count, toIndex
		// - fromIndex + 1.
		int x = 2;
		int[] adjacency = new int[DifficultiesNames.Length * x];
		// The two FillByIndexMod calls reset every pair to the baseline before each case.
		// Difficulties without points, and the even slot of the last present one, keep that
		// baseline.
		ArrayHelper.FillByIndexMod(adjacency, -1, 2, 0);
		ArrayHelper.FillByIndexMod(adjacency, 0, 2, 1);

		// L1 covers 0..5, so its count is 6. The next difficulty with points is L2, whose pair
		// starts at slot 2.
		adjacency[0 * x] = 1 * x;
		adjacency[0 * x + 1] = 6;
		{
			// L2 covers 10..17, giving count 8, and links on to L3 at slot 4.
			adjacency[1 * x] = 2 * x;
			adjacency[1 * x + 1] = 8;
		}
		{
			// L3 covers 21..29, giving count 9. It is the last present difficulty, so its even
			// slot keeps the baseline.
			adjacency[2 * x + 1] = 9;
		}

		CheckTacticalPointKindIndicesAdjacentDifficulties(adjacency
			, new TPDifficulty(EGameLevel.L1, 0, 5)
			, new TPDifficulty(EGameLevel.L2, 10, 17)
			, new TPDifficulty(EGameLevel.L3, 21, 29)
			);

		ArrayHelper.FillByIndexMod(adjacency, -1, 2, 0);
		ArrayHelper.FillByIndexMod(adjacency, 0, 2, 1);

		// L1 links straight to L10 at slot 18, because L2 to L9 have no points in this case.
		adjacency[0 * x] = 9 * x;
		adjacency[0 * x + 1] = 6;
		{
			adjacency[9 * x + 1] = 8;
		}

		CheckTacticalPointKindIndicesAdjacentDifficulties(adjacency
			, new TPDifficulty(EGameLevel.L1, 0, 5)
			, new TPDifficulty(EGameLevel.L10, 10, 17)
			);

		ArrayHelper.FillByIndexMod(adjacency, -1, 2, 0);
		ArrayHelper.FillByIndexMod(adjacency, 0, 2, 1);

		// With gaps the chain runs L1 to L3 (slot 4), L3 to L5 (slot 8), then L5 to L10 (slot 18).
		adjacency[0 * x] = 2 * x;
		adjacency[0 * x + 1] = 6;
		{
			adjacency[2 * x] = 4 * x;
			adjacency[2 * x + 1] = 8;
		}
		{
			adjacency[4 * x] = 9 * x;
			adjacency[4 * x + 1] = 9;
		}
		{
			// L10 spans 43..156, so its count is 156 - 43 + 1 = 114.
			adjacency[9 * x + 1] = 114;
		}

		CheckTacticalPointKindIndicesAdjacentDifficulties(adjacency
			, new TPDifficulty(EGameLevel.L1, 0, 5)
			, new TPDifficulty(EGameLevel.L3, 10, 17)
			, new TPDifficulty(EGameLevel.L5, 21, 29)
			, new TPDifficulty(EGameLevel.L10, 43, 156)
			);

		ArrayHelper.FillByIndexMod(adjacency, -1, 2, 0);
		ArrayHelper.FillByIndexMod(adjacency, 0, 2, 1);

		// A single present difficulty: only its count is set and nothing links to or from it.
		adjacency[2 * x + 1] = 8;

		CheckTacticalPointKindIndicesAdjacentDifficulties(adjacency
			, new TPDifficulty(EGameLevel.L3, 10, 17)
			);
	}

	private static void CheckTacticalPointKindIndicesAdjacentDifficulties(
		int[] testDifficultyAdjacency,
		params TPDifficulty[] difficulties
		)
	{
		// Builds the constructor input: -1 in every slot, then the inclusive from/to pair of each
		// given difficulty at slot (int)difficulty*2 and the slot after it.
		int[] adjacency = new int[DifficultiesNames.Length * 2];
		ArrayHelper.Fill(adjacency, -1, 0);
		int difficultiesLen = difficulties.Length;
		for (int i = 0; i < difficultiesLen; ++i)
		{
			TPDifficulty difficulty = difficulties[i];
			int difficultyInd = (int)difficulty.difficulty;
			adjacency[difficultyInd * 2] = difficulty.fromIndex;
			adjacency[difficultyInd * 2 + 1] = difficulty.toIndex;
		}
		TacticalPointKindIndices kindIndices = new TacticalPointKindIndices(null, adjacency);

		// Both the length and every slot must match the expected array, which has two slots per
		// EGameLevel name.
		int expected = testDifficultyAdjacency.Length;
		int[] indices = kindIndices.difficultiesAdjacency;
		Assert.AreEqual(expected, indices.Length);
		Assert.AreEqual(indices.Length, DifficultiesNames.Length * 2);

		for (int i = 0; i < expected; ++i)
		{
			Assert.AreEqual(testDifficultyAdjacency[i], indices[i]);
		}
	}

	// </TacticalPointKindIndicesTest>

	// TacticalPointsLibraryIndexTest

	[Test]
	public void TacticalPointsCount()
	{
		TacticalPointsLibrary library = new TacticalPointsLibrary(TacticalPointsDbUnitTestPath);

		// total count of tacticalpoints in the library
		Assert.AreEqual(library.Count, 34);

		// The per-kind counts add up to the total: 1 + 21 + 3 + 3 + 0 + 2 + 2 + 2 = 34. Shed has
		// none, which the lookup and random tests below rely on.
		Assert.AreEqual(library.GetTpCountByKind(ETacticalPointKind.None), 1);
		Assert.AreEqual(library.GetTpCountByKind(ETacticalPointKind.Shelter), 21);
		Assert.AreEqual(library.GetTpCountByKind(ETacticalPointKind.Turret), 3);
		Assert.AreEqual(library.GetTpCountByKind(ETacticalPointKind.Hospital), 3);
		Assert.AreEqual(library.GetTpCountByKind(ETacticalPointKind.Shed), 0);
		Assert.AreEqual(library.GetTpCountByKind(ETacticalPointKind.ShootingPoint), 2);
		Assert.AreEqual(library.GetTpCountByKind(ETacticalPointKind.Forge), 2);
		Assert.AreEqual(library.GetTpCountByKind(ETacticalPointKind.BoostPoint), 2);
	}

	[Test]
	public void TacticalPointsCountByDifficulty()
	{
		TacticalPointsLibrary library = new TacticalPointsLibrary(TacticalPointsDbUnitTestPath);

		// total count of tacticalpoints in the library
		Assert.AreEqual(library.Count, 34);

		EGameLevel from = EGameLevel.L1;
		EGameLevel to = EGameLevel.L10;
		// Ranges include both ends: L1..L10 finds the single None point and L2..L10 does not, so
		// that point is at L1.
		Assert.AreEqual(library.GetTpCountByKind(ETacticalPointKind.None, from, to), 1);
		from = EGameLevel.L2;
		Assert.AreEqual(library.GetTpCountByKind(ETacticalPointKind.None, from, to), 0);

		from = EGameLevel.L1;
		Assert.AreEqual(library.GetTpCountByKind(ETacticalPointKind.Shelter, from, to), 21);
		from = EGameLevel.L1;
		to = EGameLevel.L1;
		// Shelters split into 17 at L1 and 4 in L2..L10, matching the total of 21; 3 of those 4
		// fall in L3..L4.
		Assert.AreEqual(library.GetTpCountByKind(ETacticalPointKind.Shelter, from, to), 17);
		from = EGameLevel.L2;
		to = EGameLevel.L10;
		Assert.AreEqual(library.GetTpCountByKind(ETacticalPointKind.Shelter, from, to), 4);
		from = EGameLevel.L3;
		to = EGameLevel.L4;
		Assert.AreEqual(library.GetTpCountByKind(ETacticalPointKind.Shelter, from, to), 3);

		// Each of these counts equals its unranged total, so every Turret, Hospital,
		// ShootingPoint, Forge and BoostPoint point lies in L1..L2.
		from = EGameLevel.L1;
		to = EGameLevel.L2;
		Assert.AreEqual(library.GetTpCountByKind(ETacticalPointKind.Turret, from, to), 3);
		Assert.AreEqual(library.GetTpCountByKind(ETacticalPointKind.Hospital, from, to), 3);
		Assert.AreEqual(library.GetTpCountByKind(ETacticalPointKind.Shed, from, to), 0);
		Assert.AreEqual(library.GetTpCountByKind(ETacticalPointKind.ShootingPoint, from, to), 2);
		Assert.AreEqual(library.GetTpCountByKind(ETacticalPointKind.Forge, from, to), 2);
		Assert.AreEqual(library.GetTpCountByKind(ETacticalPointKind.BoostPoint, from, to), 2);

		from = EGameLevel.L3;
		to = EGameLevel.L4;
		Assert.AreEqual(library.GetTpCountByKind(ETacticalPointKind.Hospital, from, to), 0);
		from = EGameLevel.L5;
		Assert.AreEqual(library.GetTpCountByKind(ETacticalPointKind.Turret, from, to), 0);
	}

	[Test]
	public void TacticalPointsCorrectSortOderByDifficultyAndInterval()
	{
		Type kindType = typeof(ETacticalPointKind);
		string[] tacticalKindNames = Enum.GetNames(kindType);

		TacticalPointsLibrary library = new TacticalPointsLibrary(TacticalPointsDbUnitTestPath);
		int[] levelValues = Enum.GetValues(typeof(EGameLevel)).Cast<int>().ToArray();
		// Walks every kind name except the last one declared in ETacticalPointKind.
		for (int i = 0, len = tacticalKindNames.Length - 1; i < len; ++i)
		{
			ETacticalPointKind kind = (ETacticalPointKind)Enum.Parse(kindType, tacticalKindNames[i]);

			// Holds this kind's difficulties sorted ascending. The j-th point returned by the
			// library must have the j-th value, which shows that points of one kind are ordered by
			// difficulty.
			EGameLevel[] diffs = CollectDifficultiesForKind(library, kind);

			// Read as one inclusive from/to global-index pair per level. The level value indexes
			// it directly (value*2), so the levels must be 0-based and contiguous.
			int[] diffsInd = library.GetDifficultiesIndicesOfKind(kind);

			// Starts with every level and drops each level where a point is found. The remaining
			// levels must carry the empty interval -1/-1, checked after the loop.
			List<int> emptyDiffValues = new List<int>(levelValues);

			int countOfKind = library.GetTpCountByKind(kind);
			for (int j = 0; j < countOfKind; ++j)
			{
				string tpUri = library.GetTpUriOfKindAt(kind, j);
				EGameLevel diff = BaseFactory<TacticalPoint, TacticalPointView, TacticalPointController,
					TacticalPointContext, TacticalPointContextHolder,
					TacticalPoint.Factory>.Instance.GetContextFromUri(tpUri).difficulty;
				int diffValue = (int)diff;
				int intervalStart = diffsInd[2 * diffValue];
				int intervalEnd = diffsInd[2 * diffValue + 1];

				if (emptyDiffValues.Contains(diffValue))
				{
					emptyDiffValues.Remove(diffValue);
				}

				int globalIndex = library.GetTpGlobalIndexOfKind(kind, j);
				Assert.AreEqual(diffs[j], diff);
				// The point's global index must fall inside the interval owned by its difficulty.
				Assert.IsTrue(intervalStart <= globalIndex && globalIndex <= intervalEnd);
			}
            
			for (int j = 0, emptyCount = emptyDiffValues.Count; j < emptyCount; ++j)
			{
				int diffValue = emptyDiffValues[j];
				int intervalStart = diffsInd[2 * diffValue];
				int intervalEnd = diffsInd[2 * diffValue + 1];
				Assert.AreEqual(intervalStart, -1);
				Assert.AreEqual(intervalEnd, -1);
			}
		}
	}

	/// <summary>
	/// Looks up the difficulty of every point of the kind by URI through the factory and returns
	/// them sorted ascending; the index carried alongside is dropped from the result.
	/// </summary>
	private static EGameLevel[] CollectDifficultiesForKind(TacticalPointsLibrary library, ETacticalPointKind kind)
	{
		string[] uris = library.GetURIs();
		int[] indices = library.GetIndicesOfKind(kind);

		return indices
			.Select(index => new
				{
					index,
					difficulty = BaseFactory<TacticalPoint, TacticalPointView, TacticalPointController,
						TacticalPointContext, TacticalPointContextHolder,
						TacticalPoint.Factory>.Instance.GetContextFromUri(uris[index]).difficulty
				})
			.OrderBy(a => (int)a.difficulty)
			.Select(a => a.difficulty)
			.ToArray();
	}

	[Test]
	public void TacticalPointsGettingOfKind()
	{
		TacticalPointsLibrary library = new TacticalPointsLibrary(TacticalPointsDbUnitTestPath);

		// Shelter has 21 points, so positions 19 and 16 exist. Forge has only 2 and Shed none, so
		// position 5 and position 0 must give null.
		CheckUrisByKindAndIndex(library, ETacticalPointKind.Shelter, 19);
		CheckUrisByKindAndIndex(library, ETacticalPointKind.Shelter, 16);
		CheckUrisByKindAndIndex(library, ETacticalPointKind.Hospital, 0);
		CheckUrisByKindAndIndex(library, ETacticalPointKind.Turret, 2);
		CheckUrisByKindAndIndex(library, ETacticalPointKind.Forge, 5, true);
		CheckUrisByKindAndIndex(library, ETacticalPointKind.Shed, 0, true);
	}

	private static void CheckUrisByKindAndIndex(TacticalPointsLibrary library, ETacticalPointKind kind, int index, bool isNull = false)
	{
		// The library lookup must equal null when isNull is set, and otherwise the URI found by
		// scanning GetURIs.
		Assert.IsTrue(library.GetTpUriOfKindAt(kind, index) == (isNull ? null : GetTPUriOfKindByIndex(library, kind, index)));
	}

	/// <summary>
	/// Creates models in URI order until the first one of the kind, then returns the URI index
	/// places after it. This matches the library only if points of one kind sit contiguously in
	/// GetURIs. Returns string.Empty when no point has the kind.
	/// </summary>
	private static string GetTPUriOfKindByIndex(TacticalPointsLibrary library, ETacticalPointKind kind, int index)
	{
		string[] uris = library.GetURIs();
		for (int i = 0, len = uris.Length; i < len; ++i)
		{
			string uri = uris[i];
			TacticalPoint tp = BaseFactory<TacticalPoint, TacticalPointView, TacticalPointController,
				TacticalPointContext, TacticalPointContextHolder, TacticalPoint.Factory
			>.Instance.CreateModelFromUri(uri);
			if (tp.Kind == kind)
			{
				return uris[i + index];
			}
		}
		return string.Empty;
	}

	/// <summary>
	/// Range variant: returns null when index is not below the count within from..to, and otherwise
	/// the URI at the start of from's interval (slot from*2 of indicesFrom) plus index.
	/// </summary>
	private static string GetTPUriOfKindByIndex(TacticalPointsLibrary library, ETacticalPointKind kind, int index,
		EGameLevel from, EGameLevel to)
	{
		int[] indicesFrom;
		int[] indicesTo;
		int count = library.GetTpCountByKind(kind, from, to, out indicesFrom, out indicesTo);
		string[] uris = library.GetURIs();
		int fromVal = (int)from;
		if (count <= index)
		{
			return null;
		}
		return uris[indicesFrom[fromVal * 2] + index];
	}

	[Test]
	public void TacticalPointsGettingRandomOfKind()
	{
		// A fixed Unity seed makes the draws repeatable; the equal and unequal expectations below
		// hold only for this seed and this database.
		UnityEngine.Random.seed = 34348390;
		TacticalPointsLibrary library = new TacticalPointsLibrary(TacticalPointsDbUnitTestPath);

		string shelterUri = GetRandomUriAndCheckWithOld(library, ETacticalPointKind.Shelter, string.Empty);
		shelterUri = GetRandomUriAndCheckWithOld(library, ETacticalPointKind.Shelter, shelterUri);

		string boostUri = GetRandomUriAndCheckWithOld(library, ETacticalPointKind.BoostPoint, shelterUri);
		boostUri = GetRandomUriAndCheckWithOld(library, ETacticalPointKind.BoostPoint, boostUri);

		// None has a single point, so after one draw that differs from the previous URI, the next
		// draw must return the same URI; hence shouldNotBeEqual is false.
		boostUri = GetRandomUriAndCheckWithOld(library, ETacticalPointKind.None, boostUri);
		boostUri = GetRandomUriAndCheckWithOld(library, ETacticalPointKind.None, boostUri, false);

		// Shed has no points, so the draw must be null and model creation is skipped.
		boostUri = GetRandomUriAndCheckWithOld(library, ETacticalPointKind.Shed, null, false, false);

		// override random
		BaseRandom old = GameRandom.random;

		float expected1 = 1f;
		float expected2 = 2f;
		// The test expects the library to use the queued values 1 and 2 in turn, truncated to int,
		// as the position within the kind. Shelter must therefore return its second URI and Turret
		// its third.
		GameRandom.random = new DummyRandom(new[] { expected1, expected2 }, 7);

		ETacticalPointKind kind = ETacticalPointKind.Shelter;
		Assert.AreEqual(library.GetRandomTpUriOfKind(kind), GetTPUriOfKindByIndex(library, kind, (int)expected1));
		kind = ETacticalPointKind.Turret;
		Assert.AreEqual(library.GetRandomTpUriOfKind(kind), GetTPUriOfKindByIndex(library, kind, (int)expected2));

		// Puts the previous generator back on the static field so later draws do not come from
		// DummyRandom.
		GameRandom.random = old;
	}

	/// <summary>
	/// Draws once and, when checkCreation is set, builds the model to confirm its kind. Since ==
	/// binds tighter than ^, the assert needs uri != oldUri when shouldNotBeEqual is true and uri
	/// == oldUri when it is false. For example, Shed with a null oldUri and false passes only if
	/// the draw returns null.
	/// </summary>
	private static string GetRandomUriAndCheckWithOld(TacticalPointsLibrary library, ETacticalPointKind kind, string oldUri, bool shouldNotBeEqual = true, bool checkCreation = true)
	{
		string uri = library.GetRandomTpUriOfKind(kind);
		if (checkCreation)
		{
			Assert.AreEqual(BaseFactory<TacticalPoint, TacticalPointView, TacticalPointController,
				TacticalPointContext, TacticalPointContextHolder, TacticalPoint.Factory>.Instance.CreateModelFromUri(uri)
				.Kind, kind);
		}

		Assert.IsTrue(shouldNotBeEqual ^ uri == oldUri);
		return uri;
	}

	[Test]
	public void TacticalPointsGettingRandomOfKindWithDifficutlty()
	{
		UnityEngine.Random.seed = 34348390;
		TacticalPointsLibrary library = new TacticalPointsLibrary(TacticalPointsDbUnitTestPath);


		EGameLevel from = EGameLevel.L1;
		EGameLevel to = EGameLevel.L10;
		string shelterUri = GetRandomUriAndCheckWithOld(library, ETacticalPointKind.Shelter, from, to, string.Empty);
		shelterUri = GetRandomUriAndCheckWithOld(library, ETacticalPointKind.Shelter, from, to, shelterUri);

		string boostUri = GetRandomUriAndCheckWithOld(library, ETacticalPointKind.BoostPoint, from, to, shelterUri);
		boostUri = GetRandomUriAndCheckWithOld(library, ETacticalPointKind.BoostPoint, from, to, boostUri);

		from = EGameLevel.L1;
		to = EGameLevel.L1;
		// Two Shelter draws in L1..L1 must differ, and so must two BoostPoint draws, so L1 alone
		// holds more than one point of each of these kinds.
		shelterUri = GetRandomUriAndCheckWithOld(library, ETacticalPointKind.Shelter, from, to, boostUri);
		shelterUri = GetRandomUriAndCheckWithOld(library, ETacticalPointKind.Shelter, from, to, shelterUri);

		boostUri = GetRandomUriAndCheckWithOld(library, ETacticalPointKind.BoostPoint, from, to, shelterUri);
		boostUri = GetRandomUriAndCheckWithOld(library, ETacticalPointKind.BoostPoint, from, to, boostUri);

		from = EGameLevel.L3;
		to = EGameLevel.L4;
		// Two differing Shelter draws in L3..L4, where the counting test found 3 Shelters.
		shelterUri = GetRandomUriAndCheckWithOld(library, ETacticalPointKind.Shelter, from, to, boostUri);
		shelterUri = GetRandomUriAndCheckWithOld(library, ETacticalPointKind.Shelter, from, to, shelterUri);

		from = EGameLevel.L1;
		to = EGameLevel.L2;
		shelterUri = GetRandomUriAndCheckWithOld(library, ETacticalPointKind.Shelter, from, to, shelterUri);
		shelterUri = GetRandomUriAndCheckWithOld(library, ETacticalPointKind.Shelter, from, to, shelterUri);

		boostUri = GetRandomUriAndCheckWithOld(library, ETacticalPointKind.BoostPoint, from, to, shelterUri);
		boostUri = GetRandomUriAndCheckWithOld(library, ETacticalPointKind.BoostPoint, from, to, boostUri);

		// The None point is at L1, so it is found in L1..L2, again as the only candidate.
		shelterUri = GetRandomUriAndCheckWithOld(library, ETacticalPointKind.None, from, to, boostUri);
		shelterUri = GetRandomUriAndCheckWithOld(library, ETacticalPointKind.None, from, to, shelterUri, false);

		boostUri = GetRandomUriAndCheckWithOld(library, ETacticalPointKind.Shed, from, to, null, false, false);

		// override random
		BaseRandom old = GameRandom.random;

		float expected1 = 1f;
		float expected2 = 2f;
		float expected3 = 2f;
		// Three queued values: 1 for Shelter in L3..L4, then 2 for Turret in L3..L4, then 2 for
		// Turret in L1..L1.
		GameRandom.random = new DummyRandom(new[] { expected1, expected2, expected3 }, 7);

		from = EGameLevel.L3;
		to = EGameLevel.L4;
		ETacticalPointKind kind = ETacticalPointKind.Shelter;
		Assert.AreEqual(library.GetRandomTpUriOfKind(kind, from, to), GetTPUriOfKindByIndex(library, kind, (int)expected1, from, to));
		kind = ETacticalPointKind.Turret;
		Assert.IsTrue(library.GetRandomTpUriOfKind(kind, from, to) == GetTPUriOfKindByIndex(library, kind, (int)expected2, from, to));

		from = EGameLevel.L1;
		to = EGameLevel.L1;
		Assert.AreEqual(library.GetRandomTpUriOfKind(kind, from, to), GetTPUriOfKindByIndex(library, kind, (int)expected3, from, to));

		GameRandom.random = old;
	}

	/// <summary>
	/// Range variant of the helper above; it also requires the drawn point's difficulty to lie in
	/// from..to, both ends included.
	/// </summary>
	private static string GetRandomUriAndCheckWithOld(TacticalPointsLibrary library, ETacticalPointKind kind,
		EGameLevel from, EGameLevel to, string oldUri, bool shouldNotBeEqual = true, bool checkCreation = true)
	{
		string uri = library.GetRandomTpUriOfKind(kind, from, to);
		if (checkCreation)
		{
			TacticalPoint tp = BaseFactory<TacticalPoint, TacticalPointView, TacticalPointController,
					TacticalPointContext, TacticalPointContextHolder, TacticalPoint.Factory>.Instance.CreateModelFromUri(uri);
			Assert.AreEqual(tp.Kind, kind);
			int tpDiff = (int)tp.Difficulty;
			Assert.IsTrue((int)from <= tpDiff && tpDiff <= (int)to);
		}
		Assert.IsTrue(shouldNotBeEqual ^ uri == oldUri);
		return uri;
	}
	// </TacticalPointsLibraryIndexTest>

	// TacticalPointEditorIndexation
	[Test]
	public void EditorTacticalPointsIndexationTest()
	{
		// One index list per kind, all null at first. src is filled by the library call and dst
		// holds the expected lists.
		int kindsCount = Enum.GetNames(typeof(ETacticalPointKind)).Length;
		List<int>[] src = new List<int>[kindsCount];
		List<int>[] dst = new List<int>[kindsCount];
		TacticalPointContext context;
		TacticalPoint tp = TestHelper.CreateDefaultTacticalPoint(out context, 100f, 50f);
		// tmpList aliases the expected list for the current kind, so each Add below records what
		// the library's list should contain at that point.
		List<int> tmpList = dst[tp.KindIndex] = new List<int>();
		int ind = 0;
		AddTpCheckIndexIsPresentOnlyOnce(tp, ind, src);

		// Inserting the same index a second time must not duplicate it.
		AddTpCheckIndexIsPresentOnlyOnce(tp, ind, src);

		tmpList.Add(ind);

		ind = 10;
		tp = TestHelper.CreateDefaultTacticalPoint(out context, 100f, 50f);

		AddTpCheckIndexIsPresentOnlyOnce(tp, ind, src);

		AddTpCheckIndexIsPresentOnlyOnce(tp, ind, src);

		tmpList.Add(ind);

		tp = TestHelper.CreateTurretTacticalPoint(out context);
		ind = 5;
		tmpList = dst[tp.KindIndex] = new List<int>();
		AddTpCheckIndexIsPresentOnlyOnce(tp, ind, src);

		tmpList.Add(ind);

		tp = TestHelper.CreateShelterTacticalPoint(out context);
		tmpList = dst[tp.KindIndex] = new List<int>();
		ind = 5;
		// The expected Shelter list is 5, 7, 10, 1 in insertion order. CheckLists compares
		// position by position, so the inserted indices must keep call order and must not be
		// sorted.
		AddTpCheckIndexIsPresentOnlyOnce(tp, 5, src);

		tmpList.Add(ind);
		ind = 7;
		AddTpCheckIndexIsPresentOnlyOnce(tp, 7, src);

		tmpList.Add(ind);

		tp = TestHelper.CreateShelterTacticalPoint(out context);
		ind = 10;
		AddTpCheckIndexIsPresentOnlyOnce(tp, 10, src);

		tmpList.Add(ind);

		tp = TestHelper.CreateShelterTacticalPoint(out context);
		ind = 1;
		AddTpCheckIndexIsPresentOnlyOnce(tp, 1, src);

		tmpList.Add(ind);

		// Expected lists go first: CheckLists treats its first argument as the expected side,
		// whatever its parameter is called.
		CheckLists(dst, src);
	}

	/// <summary>
	/// Both arrays must have the same length. A null expected list requires the actual one to be
	/// null too; otherwise the counts and every element must match in order.
	/// </summary>
	private static void CheckLists(List<int>[] src, List<int>[] dst)
	{
		int count = src.Length;
		Assert.AreEqual(count, dst.Length);
		for (int i = 0; i < count; ++i)
		{
			List<int> expected = src[i];
			List<int> actual = dst[i];
			if (expected == null)
			{
				Assert.IsTrue(expected == actual);
				continue;
			}

			int itemsCount = expected.Count;
			Assert.AreEqual(itemsCount, actual.Count);
			for (int j = 0; j < itemsCount; ++j)
			{
				Assert.AreEqual(expected[j], actual[j]);
			}
		}
	}

	private static void AddTpCheckIndexIsPresentOnlyOnce(TacticalPoint tp, int index, List<int>[] list)
	{
		// Adds index to the list at tp.KindIndex, which must exist afterwards even if it started
		// null, then checks that the index appears exactly once.
		TacticalPointsLibrary.InsertIndicesForTacticalPoint(tp, index, list);
		List<int> tpIndices = list[tp.KindIndex];
		Assert.IsTrue(tpIndices != null && tpIndices.Count > 0);
		List<int> found = tpIndices.FindAll(x => x == index);
		Assert.AreEqual(found.Count, 1);
		Assert.AreEqual(found[0], index);
	}
}
