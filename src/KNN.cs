using System;
using System.Collections.Generic;

// dados pra treinamento
public class SampleData{
	public int label;
	public double[] features;

	public SampleData(int label, double[] data)
	{
		this.label = label;
		features = data;
	}
}

// implementação do KNN
public class KNN{
	// normalizar o vetor de atributos
	private bool 			normaliza;

	// dados pra treinamento
	private SampleData[]	TrainingSet;
	// valores máximos dentro dos atributos pra normalizar os valores
	private double[]		maxValues;
	// valores mínimos dentro dos atributos pra normalizar os valores
	private double[]		minValues;

	public KNN(bool norm = false)
	{
		normaliza = norm;
	}
	// coloca os dados pra treinamento aqui
	public void SetTrainigSet(SampleData[] data)
	{
		TrainingSet = data;
		maxValues = new double[data[0].features.Length];
		minValues = new double[data[0].features.Length];
		for (int i = 0; i < maxValues.Length; i++)
		{
			maxValues[i] = double.MinValue;
			minValues[i] = double.MaxValue;
		}

		// verifica os valores máximos e mínimos
		for (int i = 0; i < data.Length; i++)
		{
			for (int j = 0; j < data[i].features.Length; j++)
			{
				if(data[i].features[j] > maxValues[j])
					maxValues[j] = data[i].features[j];

				if(data[i].features[j] < minValues[j])
					minValues[j] = data[i].features[j];
			}
		}
		// normaliza os dados
		if(normaliza)
		{
			for (int i = 0; i < data.Length; i++)
			{
				for (int j = 0; j < data[i].features.Length; j++)
				{
					data[i].features[j] = maxValues[j] == minValues[j] ? 0 : (data[i].features[j] - minValues[j])/(maxValues[j] - minValues[j]);
				}
			}
		}

	}
	// distância entre dois vetores
	private double distance(double[] a, double[] b)
	{
		double sum = 0.0;
		for (int i = 0; i < a.Length; i++)
		{
			sum += (a[i]-b[i])*(a[i]-b[i]);
		}
		return Math.Sqrt(sum);
	}

	// prevê N vetores mais próximos da amostra
	public void PresentDataN(double[] inputData, int n, out int[] label)
	{
		if(normaliza)
		{
			for (int i = 0; i < inputData.Length; i++)
			{
				inputData[i] = maxValues[i] == minValues[i] ? 0 : (inputData[i] - minValues[i])/(maxValues[i] - minValues[i]);
			}
		}
		label 	= new int[n];
		PriorityQueue<double, int> queue = new PriorityQueue<double, int>();

		for (int i = 0; i < TrainingSet.Length; i++)
		{
			double dist = distance(inputData, TrainingSet[i].features);
			queue.Enqueue(TrainingSet[i].label, dist);
		}

		for (int i = 0; i < n; i++)
		{
			label[i] = queue.Dequeue();
		}
	}
}
