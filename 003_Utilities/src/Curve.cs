/*
 * Holds a sampled curve as parallel x and y arrays and transforms it. Most operations rewrite y in
 * place and return the same instance so calls can be chained, while Crop and ResampleFrom replace
 * both arrays. Add and Multiply first check through DefaultSizeFitIDCheck that the other curve has
 * identical x values. Resampling walks one shared cursor through Interpolate, which relies on
 * rising x and yields zero outside the original range.
 */
using System;
using System.Collections.Generic;

public class Curve
{
    private double[] xValues;
    private double[] yValues;

    /// <summary>
    /// Each row is one point: element 0 is x and element 1 is y; any further elements in a row are
    /// ignored.
    /// </summary>
    public Curve(double[][] input)
    {
        int num = input.GetLength(0);
        xValues = new double[num];
        yValues = new double[num];
        for (int i = 0; i < num; i++)
        {
            xValues[i] = input[i][0];
            yValues[i] = input[i][1];
        }
    }
    /// <summary>
    /// Values are copied into new arrays, so later edits to the inputs do not reach the curve; only
    /// the shared prefix of the two inputs is filled.
    /// </summary>
    public Curve(double[] inputX, double[] inputY)
    {
        xValues = new double[inputX.Length];
        yValues = new double[inputY.Length];

        int num = Math.Min(inputX.Length, inputY.Length);
        for (int i = 0; i < num; i++)
        {
            xValues[i] = inputX[i];
            yValues[i] = inputY[i];
        }
    }
    /// <summary>
    /// Same copying as the double overload, widening each float to double.
    /// </summary>
    public Curve(float[] inputX, float[] inputY)
    {
        xValues = new double[inputX.Length];
        yValues = new double[inputY.Length];

        int num = Math.Min(inputX.Length, inputY.Length);
        for (int i = 0; i < num; i++)
        {
            xValues[i] = inputX[i];
            yValues[i] = inputY[i];
        }
    }

    /// <summary>
    /// x(n)，y(n)
    /// </summary>
    public Curve Clone()
    {
        // Goes through the copying constructor, so the clone owns its arrays and in-place changes
        // to either curve leave the other alone.
        return new Curve(
            this.xValues,
            this.yValues);
    }

    /// <summary>
    /// Returns the stored array itself, so writing into it changes this curve.
    /// </summary>
    public double[] XValues
    {
        get
        {
            return xValues;
        }
    }
    public double[] YValues
    {
        get
        {
            return yValues;
        }
    }
    /// <summary>
    /// Passes only if both curves have the same point count and exactly equal x at every index;
    /// otherwise throws with name in the message. Because the comparison is exact, 0.1+0.2 against
    /// 0.3 fails.
    /// </summary>
    private void DefaultSizeFitIDCheck(string name, Curve input)
    {
        string errorMsg = "計算支援エラー　" + name + "の引数にフィットしていない型を指定されました";
        if (input.XValues.Length != this.XValues.Length)
        {
            throw new Exception(errorMsg);
        }

        for (int i = 0; i < this.XValues.Length; i++)
        {
            if (this.XValues[i] != input.XValues[i])
            {
                throw new Exception(errorMsg);
            }
        }
    }
    /// <summary>
    /// 数値積分
    /// </summary>
    public double Integrate()
    {
        double sum = 0;
        // Trapezoid rule over neighbouring points, so spacing may be uneven: (0,1) and (2,3) give
        // (1+3)*2/2 = 4. With fewer than two points the result is 0.
        for (int i = 0; i < this.xValues.Length - 1; i++)
        {
            double area = (this.yValues[i] + this.yValues[i + 1]) * (this.xValues[i + 1] - this.xValues[i]) / 2;
            sum += area;
        }
        return sum;
    }
    /// <summary>
    /// 負の値を0にする
    /// </summary>
    public void ClampNegatives()
    {
        for (int i = 0; i < this.YValues.Length; i++)
        {
            if (this.yValues[i] < 0)
            {
                this.yValues[i] = 0;
            }
        }
    }
    /// <summary>
    /// y軸の最小値
    /// </summary>
    public double Min()
    {
        // An empty curve returns double.MaxValue.
        double min = double.MaxValue;
        for (int i = 0; i < this.YValues.Length; i++)
        {
            min = Math.Min(min, this.yValues[i]);
        }
        return min;
    }
    /// <summary>
    /// ｙ軸の最大値を返します
    /// </summary>
    public double Max()
    {
        // An empty curve returns double.MinValue.
        double max = double.MinValue;
        foreach (double value in this.yValues)
        {
            max = Math.Max(max, value);
        }
        return max;
    }

    /// <summary>
    /// ｙ軸を平行移動
    /// </summary>
    public Curve Offset(double value)
    {
        for (int i = 0; i < this.YValues.Length; i++)
        {
            this.yValues[i] += value;
        }
        // Returns this rather than a copy, allowing c.Offset(1).Scale(2).
        return this;
    }
    /// <summary>
    /// 各ｙの値を足し込む
    /// </summary>
    public Curve Add(Curve other)
    {
        // Matching x values mean each y is added to the other curve's y at the same x.
        this.DefaultSizeFitIDCheck("ｙの値を加算する", other);

        for (int i = 0; i < this.YValues.Length; i++)
        {
            this.yValues[i] = this.yValues[i] + other.YValues[i];
        }
        return this;
    }
    /// <summary>
    /// 各ｙの値を配列の要素で乗算する
    /// </summary>
    public Curve MultiplyBy(double[] factors)
    {
        if (this.YValues.Length != factors.Length)
        {
            throw new Exception("ｙの値を足し込むために用いる配列の要素数が不適切");
        }
        for (int i = 0; i < this.YValues.Length; i++)
        {
            this.yValues[i] *= factors[i];
        }
        return this;
    }
    /// <summary>
    /// 各ｙの値をＩＤの値でそれぞれで乗算する
    /// </summary>
    public Curve Multiply(Curve other)
    {
        this.DefaultSizeFitIDCheck("各ｙの値をＩＤの値でそれぞれで乗算する", other);

        for (int i = 0; i < this.YValues.Length; i++)
        {
            this.yValues[i] = this.yValues[i] * other.YValues[i];
        }
        return this;
    }

    public void CenterOnMedian()
    {
        double median = 0;
        // Sorting a copy leaves yValues in order. Example: y {5,1,3,2} sorts to {1,2,3,5}; the
        // count is even, so the median is (2+3)/2 = 2.5.
        List<double> check = new List<double>(this.yValues);
        check.Sort();
        if (check.Count % 2 == 1)
        {
            median = check[check.Count / 2];
        }
        else
        {
            median = check[check.Count / 2] + check[check.Count / 2 - 1];
            median /= 2;
        }

        for (int i = 0; i < this.yValues.Length; i++)
        {
            this.yValues[i] -= median;
        }
    }
    public void NormalizeToMax()
    {
        // After the division the largest y becomes exactly 1 when it is non-zero.
        double max = this.Max();
        for (int i = 0; i < this.yValues.Length; i++)
        {
            this.yValues[i] /= max;
        }
    }

    public Curve Scale(double value)
    {
        for (int i = 0; i < this.yValues.Length; i++)
        {
            this.yValues[i] *= value;
        }
        return this;
    }

    public void Crop(double start, double end)
    {
        // startIndex is the first index with x at least start; endIndex is the first with x at
        // least end, or the last index.
        int startIndex = 0;
        for (; this.xValues[startIndex] < start; startIndex++) ;

        int endIndex = 0;
        for (; this.xValues[endIndex] < end; endIndex++)
        {
            if (endIndex + 1 == this.xValues.Length)
            {
                break;
            }
        }

        List<double> cutX = new List<double>();
        List<double> cutY = new List<double>();

        // Keeps the inclusive index range: x {0,1,2,3} with Crop(0.5, 1.5) keeps x {1,2}, so the
        // first point at or past end stays.
        for (int i = 0; i < this.xValues.Length; i++)
        {
            if (i >= startIndex && i <= endIndex)
            {
                cutX.Add(this.xValues[i]);
                cutY.Add(this.yValues[i]);
            }
        }

        this.xValues = cutX.ToArray();
        this.yValues = cutY.ToArray();
    }
    public void Shift(double input)
    {
        // The step comes from the first two x values, so even spacing and at least two points are
        // assumed.
        double intervalX = this.xValues[1] - this.xValues[0];
        // Rounded to whole steps: with spacing 0.5, Shift(1.0) and Shift(1.2) both move two
        // points.
        int differX = (int)Math.Round(input / intervalX);
        if (differX < 0)
        {
            int shiftSteps = Math.Abs(differX);
            for (int i = 0; i < this.yValues.Length; i++)
            {
                if (i + shiftSteps >= this.yValues.Length)
                {
                    this.yValues[i] = 0;
                    continue;
                }

                this.yValues[i] = this.yValues[i + shiftSteps];
            }
            return;
        }

        // Zeros are pushed in at the front and the tail is dropped: {a,b,c,d} becomes {0,0,a,b}. x
        // never changes.
        List<double> outputY = new List<double>(this.yValues);
        for (int i = 0; i < differX; i++)
        {
            outputY.Insert(0, 0);
        }

        for (int i = 0; i < this.yValues.Length; i++)
        {
            this.yValues[i] = outputY[i];
        }
    }

    public void NormalizeAt(double inputi)
    {
        double index = double.NaN;

        // Only an exact x match counts; its y becomes the divisor, so that point ends up at 1.
        for (int i = 0; i < this.xValues.Length; i++)
        {
            if (inputi == this.xValues[i])
            {
                index = this.yValues[i];
                break;
            }
        }
        if (double.IsNaN(index))
        {
            throw new Exception("指定の値が見つかりません。inputi:" + inputi);
        }

        this.Scale(1 / index);
    }

    public double Sum()
    {
        double sum = 0;
        foreach (double value in this.yValues)
        {
            sum += value;
        }
        return sum;
    }

    public void Resample(double interval)
    {
        this.ResampleFrom(interval, this.xValues[0]);
    }

    public void ResampleFrom(double interval, double start)
    {
        double outputStart = start;
        double outputEnd = this.xValues[this.xValues.Length - 1];

        // Size is 1 + floor((last x - start) / interval): x from 0 to 1 at 0.3 gives 0, 0.3, 0.6,
        // 0.9, dropping the last original point.
        double[] outputX = new double[1 + (int)((outputEnd - outputStart) / interval)];
        double[] outputY = new double[outputX.Length];

        // The cursor persists across calls; since grid x only grows, each search resumes at the
        // previous segment.
        int beforeY = 0;
        for (int i = 0; i < outputX.Length; i++)
        {
            outputX[i] = outputStart + i * interval;
            outputY[i] = Interpolate(outputX[i], ref beforeY);
        }

        this.xValues = outputX;
        this.yValues = outputY;
    }

    /// <summary>
    /// Advances beforeY until checkX lies between x[beforeY] and x[beforeY+1], then interpolates
    /// linearly; returns 0 past the last point, and before the cursor's x, which with rising x
    /// happens only before the first point.
    /// </summary>
    private double Interpolate(double checkX, ref int beforeY)
    {
        while (true)
        {
            double nowX = this.xValues[beforeY];

            if (checkX < nowX)
            {
                return 0;
            }

            if (beforeY > this.xValues.Length - 1)
            {
                return 0;
            }

            if (beforeY == this.xValues.Length - 1)
            {
                if (checkX == this.xValues[beforeY])
                {
                    return this.yValues[beforeY];
                }
                return 0;
            }

            double nextX = this.xValues[beforeY + 1];
            if (checkX == nowX)
            {
                return this.yValues[beforeY];
            }
            else if (checkX == nextX)
            {
                // Moving the cursor onto the matched point lets the next call start there.
                beforeY = beforeY + 1;
                return this.yValues[beforeY];
            }
            else if (checkX < nextX)
            {
                double beforeYValue = this.yValues[beforeY];
                double nextYValue = this.yValues[beforeY + 1];
                // Points (1,2) and (3,6) give slope 2 and intercept 6-2*3 = 0, so checkX 2 yields
                // 4.
                double connectLineSlope = (nextYValue - beforeYValue) / (nextX - nowX);
                double intercept = nextYValue - connectLineSlope * nextX;
                return connectLineSlope * checkX + intercept;
            }
            beforeY = beforeY + 1;
        }
    }
}
