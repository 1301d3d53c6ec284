/*
 * Computes shape descriptors of a binary pixel mask: CalculateHumoments sums raw image moments
 * with the helper m, converts them to scale-normalized central moments around the centroid, and
 * combines those into eight invariants, while CalculateHistogram counts pixels of each of the two
 * values.
 */
using System;

public class HuMoments
{
	// calculo dos momentos parciais x^n y^m
	static double m(int p, int q, PixelMask img)
	{
		// Raw moment: sums column^p times row^q times pixel value, so x is the column index j and
		// y the row index i; each call scans the whole mask.
		double sum = 0.0;

		for (int i = 0; i < img.height; i++)
		{
			for (int j = 0; j < img.width; j++)
			{
				sum += Math.Pow(j, p)*Math.Pow(i, q)*img.GetPixel(j,i);
			}
		}
		return sum;
	}

	// calculo dos momentos parciais (x-xg)^n (y-yg)^m
	static double n(int p, int q, double xg, double yg, PixelMask img)
	{
		double sum = 0.0;

		for (int i = 0; i < img.height; i++)
		{
			for (int j = 0; j < img.width; j++)
			{
				sum += Math.Pow(j-xg, p)*Math.Pow(i-yg, q)*img.GetPixel(j,i);
			}
		}
		return sum;
	}

	// cria histograma banário da imagem
	public static double[] CalculateHistogram(PixelMask img)
	{
		// Slot 0 counts pixels of value 0 and slot 1 pixels of value 1; any other pixel value
		// would index outside the array and throw.
		double[] histograma = new double[2];
		histograma[0] = histograma[1] = 0.0;
		
		for (int i = 0; i < img.height; i++)
		{
			for (int j = 0; j < img.width; j++)
			{
				histograma[img.GetPixel(j,i)]++;
			}
		}
		return histograma;
	}

	// cacula os hu-moments da imagem
	public static double[] CalculateHumoments(PixelMask img)
	{

		double[] hu = new double[8];
		double mm = m(0, 0, img);

		double xg = 0.0;
		double yg = 0.0;

		double m10, m01;
		m10 = m(1,0, img);
		m01 = m(0,1, img);

		// An all-zero mask has no mass and no centroid, so null is returned instead of dividing by
		// zero below.
		if(mm ==0.0 )
			return null;
		
		xg = m10/mm;
		yg = m01/mm;

		// calcula momentos
		double m11=m(1,1, img);
		double m21=m(2,1, img);
		double m12=m(1,2, img);
		double m02=m(0,2, img);
		double m20=m(2,0, img);
		double m30=m(3,0, img);
		double m03=m(0,3, img);

		// calcula momentos centrais
		double n11=(m11-xg*m01)/Math.Pow(mm,2.0);
		double n20=(m20-xg*m10)/Math.Pow(mm,2.0);
		double n02=(m02-yg*m01)/Math.Pow(mm,2.0);
		double n21=(m21-2*xg*m11-yg*m20+2*xg*xg*m01)/Math.Pow(mm,2.5);
		double n12=(m12-2*yg*m11-xg*m02+2*yg*yg*m10)/Math.Pow(mm,2.5);
		double n30=(m30-3*xg*m20+2*xg*xg*m10)/Math.Pow(mm,2.5);
		double n03=(m03-3*yg*m02+2*yg*yg*m01)/Math.Pow(mm,2.5);

		// calcula hu moments
		hu[0] = n20+n02;
		// hu[0] to hu[6] are the seven classic Hu invariants built from the normalized moments.
		hu[1] = (n20-n02)*(n20-n02)+4*n11*n11;
		hu[2] = (n30-3*n12)*(n30-3*n12) + (3*n21-n03)*(3*n21-n03);
		hu[3] = (n30+n12)*(n30+n12) + (n21+n03)*(n21+n03);
		hu[4] = (n30-3*n12)*(n30+n12)*((n30+n12)*(n30+n12)-3*(n21+n03)*(n21+n03))
				+ (3*n21-n03)*(n21+n03)*(3*(n30+n12)*(n30+n12)-(n21+n03)*(n21+n03));
		hu[5] = (n20-n02)*((n30+n12)*(n30+n12)-(n21+n03)*(n21+n03))+4*n11*(n30+n12)*(n21+n03);
		hu[6] = (3*n21-n03)*(n30+n12)*((n30+n12)*(n30+n12)-3*(n21+n03)*(n21+n03))
				- (n30-3*n12)*(n21+n03)*(3*(n30+n12)*(n30+n12)-(n21+n03)*(n21+n03));
		// hu[7] is an eighth invariant built from n11 and the third-order terms, included in the
		// returned array.
		hu[7] = n11*((n30+n12)*(n30+n12)-(n03+n21)*(n03+n21))-(n20-n02)*(n30+n12)*(n21+n03);

		return hu;
	}

}
