/*
 * Draws 50 chains for each difficulty from 1 to 4, alternating the two getters. Each chain needs
 * two or more walls, and each wall needs eight cells, at least one 0, and any 3 only on an inner
 * cell flanked by 2s. The non-zero cell total must grow with difficulty, and the power-up chain
 * must hold eight tags with exactly one 9.
 */
using System.Linq;
using Xunit;

public class BlockDictionaryTests
{
	[Fact]
	public void WallsHaveAnAnchorEachTriplesInsideAndFillUpWithDifficulty()
	{
		// Indexed by difficulty, so slot 0 stays unused.
		double[] filled = new double[5];
		for (int difficulty = 1; difficulty <= 4; difficulty++)
		{
			for (int n = 0; n < 50; n++)
			{
				var chain = n % 2 == 0 ? BlockDictionary.GetChain(difficulty) : BlockDictionary.GetNextChainDebug(difficulty);
				Assert.True(chain.Count >= 2);
				foreach (int[] wall in chain)
				{
					Assert.Equal(8, wall.Length);
					Assert.NotEqual(3, wall[0]);
					Assert.NotEqual(3, wall[7]);
					for (int x = 1; x < 7; x++)
						if (wall[x] == 3) Assert.True(wall[x - 1] == 2 && wall[x + 1] == 2);
					Assert.Contains(0, wall);
					filled[difficulty] += wall.Count(c => c > 0);
				}
			}
			if (difficulty > 1) Assert.True(filled[difficulty] > filled[difficulty - 1]);
		}
		int[] tags = BlockDictionary.GetPowerUpChain();
		Assert.Equal(8, tags.Length);
		Assert.Single(tags, t => t == 9);
	}
}
