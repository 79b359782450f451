/*
 * Estimates altitude from pressure with the barometric formula h = t/L·(1 − (p/b)^(1/C)),
 * refitting the reference pressure b and temperature t to measured altitudes. The public add keeps
 * at most one pressure/altitude pair per 60-second bucket in a 120-slot ring buffer. Once
 * pressures seen so far span more than 10, it runs calculate at most once per 120-second bucket.
 * calculate fits b and t by damped least squares and moves the stored values a tenth of the way
 * toward the fit. Each add call returns the altitude for its pressure under the current b and t.
 */
using System;

namespace WelviTro.FsTaskFlight
{
	/// <summary>
	/// 采用大气静力学方程计算真实海拔。
	/// </summary>
	/// <remarks>
	/// 该计算方式的核心是，通过不断修正大气温度来得到每个时间点的真实海拔。
	/// 再根据真实海拔修正GPS海拔（一般情况下，GPS海拔只用作水平坐标计算）。
	/// </remarks>
	class TrueAltitude
	{

		#region Consts
		/// <summary>
		/// 最大缓冲时长
		/// </summary>
		const int BUFFERTIME = 7200;

		/// <summary>
		/// 添加数据间隔
		/// </summary>
		const int ADDTIME = 60;

		/// <summary>
		/// 计算数据间隔
		/// </summary>
		const int CALCTIME = 120;

		/// <summary>
		/// 国际标准大气压：1013.25
		/// </summary>
		const float ISAP = 1013.25f;

		/// <summary>
		/// 国际标准大气温度：288.15
		/// </summary>
		const float ISAT = 288.15f;

		/// <summary>
		/// 在对流层中，大气温度随高度变化的温度梯度
		/// </summary>
		/// <remarks>
		/// 0.0065 K/m
		/// </remarks>
		const float L = 0.0065f;

		const float iL = 153.84616f; // 1/L

		/// <summary>
		/// C = (g * u) / (R * L)
		/// </summary>
		const double C = 5.25578129287301;

		/// <summary>
		/// 1/C
		/// </summary>
		const double IC = 0.190266669078492;

		/// <summary>
		/// 1/C
		/// </summary>
		const float ICf = 0.19026667f;
		#endregion

		#region Members
		/// <summary>
		/// Parallel sample arrays; pcp[i] caches (p[i]/pcpB)^(1/C) for the base pcpB, and pcpB
		/// stays 0 until calculate first sets it, so add leaves pcp untouched before then.
		/// </summary>
		private float[] p, h, pcp;
        private float pcpB;
		// 参考标准大气压/气温 (P0/T0)
		private float b, t;

		/// <summary>
		/// si is the oldest slot and ei the newest; both -1 means the buffer is empty.
		/// </summary>
		private int si, ei;
		private int maxNum;
		/// <summary>
		/// Start times of the 60- and 120-second buckets last used; -1 before any use.
		/// </summary>
		private int lastAddTime, lastCalcTime;

		/// <summary>
		/// Never reset, so the span covers every sample added since construction, including
		/// overwritten ones.
		/// </summary>
		private float minP, maxP;
		#endregion



		/// <summary>
		/// 新建一个对象
		/// </summary>
		public TrueAltitude()
		{
			// 120 slots at one sample per minute hold 7200 seconds of data.
			maxNum = CALCTIME; // BUFFERTIME / ADDTIME  120
			si = -1;
			ei = -1;
			b = ISAP;
			t = ISAT;

			p = new float[maxNum];
			h = new float[maxNum];
			pcp = new float[maxNum];
            pcpB = 0.0f;
			lastAddTime = -1;
			lastCalcTime = -1;

			minP = float.MaxValue;
			maxP = float.MinValue;
		}

		/// <summary>
		/// 添加真实度量数据
		/// </summary>
		public float add(int time, float pressure, float altitude)
		{
			// Times are floored to 60-second buckets: time 125 stores bucket 120, so the next
			// sample is taken at 180 or later, or whenever time goes backwards.
			if (time < lastAddTime || time >= lastAddTime + ADDTIME)
			{
				add(pressure, altitude);
				lastAddTime = time / ADDTIME * ADDTIME;
			}

			if (time < lastCalcTime || time >= lastCalcTime + CALCTIME)
			{
				// Two samples and a pressure span above 10 are needed before a two-parameter fit
				// is attempted.
				if (getNum() > 1 && maxP - minP > 10)
				{
					calculate();
					// Only set after a calculation runs, so a skipped calculation is retried on
					// the next call.
					lastCalcTime = time / CALCTIME * CALCTIME;
				}
			}

			return getTrueAltitude(pressure);
		}

		/// <summary>
		/// 根据气压确定海拔
		/// </summary>
		public float getTrueAltitude(float p)
		{
			// With defaults b = 1013.25 and t = 288.15, p = 900 gives about 44331 × (1 − 0.9777) ≈
			// 989; p = b always gives 0.
			return t / L * (1 - (float)Math.Exp(IC * Math.Log(p / b)));
		}

		/// <summary>
		/// 获取当前有效数据数量
		/// </summary>
		public int getNum()
		{
			if (ei == -1)
			{
				return 0;
			}
			else if (ei < si)
			{
				// ei behind si only happens after wrapping, when every slot is filled.
				return maxNum;
			}
			else
			{
				return ei - si + 1;
			}
		}



		/// <summary>
		/// 添加真实数据，只含气压和海拔
		/// </summary>
		private void add(float pressure, float altitude)
		{
			if (si == -1 && ei == -1)
			{
				si = 0;
				ei = 0;
				// Inverts the formula with ISAT so the first sample sits exactly on the curve: p =
				// 900, altitude 1000 gives b ≈ 900 / 0.887 ≈ 1014.7.
				b = pressure / (float)Math.Exp(C * Math.Log(1 - altitude * L / ISAT));
			}
			else
			{
				ei++;

				if (ei == maxNum)
				{
					ei = 0;
				}

				// When the newest index reaches the oldest, the oldest sample is overwritten and
				// si moves forward.
				if (ei == si)
				{
					si++;

					if (si == maxNum)
					{
						si = 0;
					}
				}
			}

			p[ei] = pressure;

			if (pressure > maxP) maxP = pressure;
			if (pressure < minP) minP = pressure;

			h[ei] = altitude;

            // Keeps the cache aligned with pcpB so calculate can reuse it without recomputing
            // every power.
            if (pcpB != 0.0f)
                pcp[ei] = (float)Math.Exp(IC * Math.Log(pressure / pcpB));
		}

		private void calculate()
		{
			// Before the buffer fills si is 0, so indices 0 to num−1 are exactly the filled slots;
			// once full, num covers all of them.
			int num = getNum();
			float sb = b, st = t;

            try
            {

                float sq;
                {	// 初始化
                    float m = st * iL;

                    // The cached powers are reused only when they were computed for this exact
                    // base.
                    if (sb == pcpB)
                    {
                        sq = 0;

                        for (int i = 0; i < num; i++)
                        {
                            float d = h[i] - m * (1 - pcp[i]);
                            sq += d * d;
                        }
                    }
                    else
                    {
                        pcpB = sb;
                        sq = 0;

                        for (int i = 0; i < num; i++)
                        {
                            pcp[i] = (float)Math.Exp(IC * Math.Log(p[i] / sb));

                            float d = h[i] - m * (1 - pcp[i]);
                            sq += d * d;
                        }
                    }
                }

                float la = 0.001f;
                float criter = 1.0f;

                bool over = false;

                float tmp, tmp1, tmp2, tmp3, tmp4, tmp5;

                int runCount = 0;
                int inCrieters = 0;

                do
                {
                    runCount++;

                    float J11, b1, b2;
                    tmp = 0;
                    tmp1 = 0;
                    tmp3 = 0;
                    tmp4 = 0;
                    tmp5 = 0;

                    if (sb == pcpB)
                    {
                        float A = ICf * st;
                        float B = L * sb;
                        float m = st * iL;
                        for (int i = 0; i < num; i++)
                        {
                            // tmpA and tmpC are the model's derivatives with respect to b and t,
                            // and tmpB is the residual; the sums form the 2×2 normal equations.
                            float tmpA = A * pcp[i] / B;
                            float tmpC = iL - pcp[i] / L;
                            float tmpB = h[i] - m * (1 - pcp[i]);

                            tmp += tmpA * tmpA;
                            tmp1 += tmpA * tmpC;
                            tmp3 += tmpC * tmpC;
                            tmp4 += tmpB * tmpA;
                            tmp5 += tmpB * tmpC;
                        }
                    }
                    else
                    {

                        pcpB = sb;
                        float A = ICf * st;
                        float B = L * sb;
                        float m = st * iL;
                        for (int i = 0; i < num; i++)
                        {
                            pcp[i] = (float)Math.Exp(IC * Math.Log(p[i] / sb));

                            float tmpA = A * pcp[i] / B;
                            float tmpC = iL - pcp[i] / L;
                            float tmpB = h[i] - m * (1 - pcp[i]);

                            tmp += tmpA * tmpA;
                            tmp1 += tmpA * tmpC;
                            tmp3 += tmpC * tmpC;
                            tmp4 += tmpB * tmpA;
                            tmp5 += tmpB * tmpC;
                        }

                    }


                    tmp2 = tmp1;
                    // Levenberg–Marquardt damping scales the diagonal by 1 + la, so a large la
                    // gives short, gradient-like steps.
                    J11 = (1 + la) * tmp;
                    tmp3 = (1 + la) * tmp3;

                    int nswap = 0;
                    // Partial pivoting swaps the two rows when the off-diagonal entry is larger,
                    // so the elimination divides by the bigger value.
                    if (Math.Abs(tmp2) > Math.Abs(J11))
                    {
                        tmp = tmp2; tmp2 = J11; J11 = tmp;
                        tmp = tmp3; tmp3 = tmp1; tmp1 = tmp;
                        nswap = 1;
                    }

                    if (J11 != 0.0f) tmp2 /= J11;

                    tmp3 -= tmp2 * tmp1;

                    if (nswap == 0)
                    {
                        b1 = tmp4;
                        b2 = tmp5;
                    }
                    else
                    {
                        b1 = tmp5;
                        b2 = tmp4;
                    }

                    // Forward elimination followed by back substitution gives the step b1 for b
                    // and b2 for t.
                    b2 -= b1 * tmp2;
                    b2 /= tmp3;
                    b1 -= b2 * tmp1;
                    b1 /= J11;

                    float nb = sb + b1;
                    float nt = st + b2;

                    float nq = 0;

                    {	// 判断

                        float m = nt * iL;

                        if (nb == pcpB)
                        {
                            for (int i = 0; i < num; i++)
                            {
                                float d = h[i] - m * (1 - pcp[i]);
                                nq += d * d;
                            }
                        }
                        else
                        {
                        // pcp now matches the trial base nb; if the step is rejected, the next
                        // pass sees sb differ from pcpB and recomputes.
                        pcpB = nb;
                            for (int i = 0; i < num; i++)
                            {
                                pcp[i] = (float)Math.Exp(IC * Math.Log(p[i] / nb));

                                float d = h[i] - m * (1 - pcp[i]);
                                nq += d * d;
                            }

                        }

                        // Iteration stops after four consecutive steps change the squared error by
                        // at most 1, or after 100 steps.
                        if (Math.Abs(nq - sq) > criter)
                        {
                            inCrieters = 0;
                        }
                        else
                        {
                            inCrieters++;

                            if (inCrieters >= 4)
                            {
                                over = true;
                            }
                        }
                        if (runCount >= 100)
                        {
                            over = true;
                        }

                        // A worse or NaN error rejects the step and raises damping tenfold;
                        // otherwise the step is kept and damping drops tenfold.
                        if (nq > sq || float.IsNaN(nq))
                        {
                            la *= 10;
                        }
                        else
                        {
                            la *= 0.1f;
                            sq = nq;
                            sb = nb;
                            st = nt;
                        }
                    }

                } while (!over);

                // Only a tenth of the fit is applied: stored b 1013.25 and fitted 1023.25 give
                // 1014.25.
                b = 0.1f * sb + 0.9f * b;
                t = 0.1f * st + 0.9f * t;

            }
            catch (Exception e)
            {
                // On any exception b and t keep their previous values.
                Console.WriteLine("Exception caught: "+e.ToString());
            }
		}

	}
}
