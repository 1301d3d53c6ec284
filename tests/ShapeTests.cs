/*
 * Checks HuMoments on small pixel masks and the order KNN gives three labelled samples.
 */
using UnityEngine;
using Xunit;

public class ShapeTests : Scene
{
	// an 8x8 mask with an L of 4 pixels, its corner at x, y
	static PixelMask L(int x, int y)
	{
		Texture2D t = new Texture2D(8, 8);
		for (int d = 0; d < 3; d++)
			t.SetPixel(x, y + d, Color.white);
		t.SetPixel(x + 1, y, Color.white);
		return new PixelMask(t);
	}

	[Fact]
	public void HuMomentsAreTheSameForTheSameShapeMovedAndNullForAnEmptyMask()
	{
		// L sets 4 of the 64 pixels, so the histogram counts are 60 and 4. The same L at (5, 4)
		// must give the same eight moments within 1e-12.
		Assert.Equal(new double[] { 60, 4 }, HuMoments.CalculateHistogram(L(0, 0)));
		double[] a = HuMoments.CalculateHumoments(L(0, 0)), b = HuMoments.CalculateHumoments(L(5, 4));
		Assert.True(a[0] > 0 && a[2] > 0);
		for (int i = 0; i < 8; i++)
			Assert.Equal(a[i], b[i], 1e-12);
		Assert.Null(HuMoments.CalculateHumoments(new PixelMask(new Texture2D(8, 8))));
	}

	[Fact]
	public void KnnGivesTheNearestLabelsFirstWithAndWithoutNormalising()
	{
		foreach (bool norm in new[] { false, true })
		{
			KNN knn = new KNN(norm);
			knn.SetTrainigSet(new[] { new SampleData(1, new double[] { 0, 0 }), new SampleData(2, new double[] { 10, 100 }), new SampleData(3, new double[] { 0, 100 }) });
			int[] labels;
			// Without normalising, (10, 10) is about 14.1 from label 1 and 90 from label 2, so 1
			// comes first. Normalising is expected to swap them.
			knn.PresentDataN(new double[] { 10, 10 }, 2, out labels);
			Assert.Equal(norm ? new[] { 2, 1 } : new[] { 1, 2 }, labels);
		}
	}
}
