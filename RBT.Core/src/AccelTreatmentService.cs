/*
 * Counts exercise repetitions from accelerometer samples arriving in a Pebble dictionary.
 * TreatPebbleAccelData decodes each sample and compares it with the sample eight positions
 * earlier, which is held in a queue. A swing of more than 400 on an axis that reverses that axis's
 * direction calls ChangeDirection, provided at least 22 samples have passed since the last counted
 * change. Every second counted change raises RepDone. Clear resets the queue, direction flags and
 * counters before a new set.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Ralsavik.Watch;

namespace RBT.Core
{
	public class AccelTreatmentService : IAccelTreatmentService
	{
		public class AccelData
		{
			public Int16 X {get;set;}
			public Int16 Y {get;set;}
			public Int16 Z {get;set;}

			public AccelData(Int16 x, Int16 y, Int16 z)
			{
				X = x;
				Y = y;
				Z = z;
			}

			public Int16 this[int index]
			{
				get
				{
					switch(index)
					{
						case 0: return X;
						case 1: return Y;
						default: return Z;
					}
				}
			}
		}

		/// <summary>
		/// Last seen direction per axis (X, Y, Z). It stays null until that axis has its first
		/// large swing.
		/// </summary>
		private bool?[] _Increasing = new bool?[3];
		/// <summary>
		/// Starting at 1 means the first counted change already reaches 2 and completes a
		/// repetition. After that, two changes are needed per repetition.
		/// </summary>
		public int directionChanges = 1;
		private int samplesSinceChange;
		private Queue<AccelData> dataQueue;

		public event EventHandler<EventArgs> RepDone;
		StringBuilder sb = new StringBuilder();

		public AccelTreatmentService()
		{
			dataQueue = new Queue<AccelData>();
		}

		public void TreatPebbleAccelData(IMvxPebbleDictionary data)
		{

			// Accepts either raw bytes under the Accel key or per-axis doubles under keys from 100
			// upward.
			if(!data.Contains(PebbleConstant.Accel) && !data.Contains(100))
			{
				return;
			}

			// The key-100 format always holds 20 samples. Sample i reads keys 100+3i to 102+3i,
			// and each value is scaled by 100.
			int nbSamples = 20;
			byte[] bytes = null;
			if(data.Contains (PebbleConstant.Accel))
			{
				bytes = data.Bytes(PebbleConstant.Accel);
				// Six bytes per sample: three Int16 values in the machine's byte order.
				nbSamples = bytes.Length / 6;
			}

			for (int i = 0; i < nbSamples; i++)
			{
				samplesSinceChange++;
				var sample = bytes == null ? new AccelData((short)(data.Double(100 + i * 3) * 100), (short)(data.Double(101 + i * 3) * 100), (short)(data.Double(102 + i * 3) * 100)) : new AccelData(BitConverter.ToInt16(bytes, i*6), BitConverter.ToInt16(bytes, i*6+2), BitConverter.ToInt16(bytes, i*6+4));


				sb.AppendLine(sample.X + ";" + sample.Y + ";" + sample.Z);

				// The first eight samples only fill the queue, so no direction can be detected
				// before the ninth.
				if (dataQueue.Count < 8)
				{
					dataQueue.Enqueue(sample);
				}
				else
				{
					var lastData = dataQueue.Dequeue();
					for(int j = 0; j < 3 ; j++)
					{

						// Example: X is 900 now and was 400 eight samples ago, so the difference
						// is 500, which is over 400 and counts as increasing.
						if(Math.Abs(sample[j] - lastData[j]) > 400 )
						{
							var increasing = (sample[j] - lastData[j]) > 0;
							if(_Increasing[j] != increasing)
							{
								if(samplesSinceChange >= 22)
								{
									ChangeDirection();
									samplesSinceChange = 0;
								}

								// The flag is updated even when the change came too soon to count.
								_Increasing[j] = increasing;
							}
						}
					}
					dataQueue.Enqueue(sample);
				}
			}

			if(sb.Length > 10000)
			{
				sb.Clear();
			}

		}

		void ChangeDirection()
		{
			directionChanges++;
			if (directionChanges == 2)
			{
				RepDone?.Invoke(this, null);
				directionChanges = 0;
			}
		}

		public void Clear()
		{
			dataQueue.Clear();
			directionChanges = 1;
			for (int i = 0; i < 3; i++)
			{
				_Increasing[i] = null;
			}

			samplesSinceChange = 0;
		}
	}
}
