/*
 * Checks the Fix64 fixed-point type: exact arithmetic on representable values, division that
 * truncates toward zero, square roots floored to the raw unit, and sine and cosine read from the
 * lookup table. It also checks that chained operations give pinned bit patterns. Every test runs
 * after the constructor has filled the shared static Fix64.SinLut through SinLutLoader, which does
 * the work once per process. The trig checks and Chain give wrong results without that table.
 */
using System;
using System.IO;
using Pathfinding;
using Xunit;

/// <summary>
/// Fills Fix64.SinLut from data/SinLut.txt by the rules ToolkitBaseMathFix64Manager parses it with
/// (comma-terminated hex values, "L" suffix dropped), as the game does at start.
/// </summary>
internal static class SinLutLoader
{
    /// <summary>
    /// Set only after the count check passes, so a load that threw is attempted again by the next
    /// test's constructor.
    /// </summary>
    private static bool s_bLoaded;

    public static void Load()
    {
        if (s_bLoaded)
        {
            return;
        }
        int iIndex = 0;
        foreach (string sLine in File.ReadAllText(FindTable()).Split('\n'))
        {
            string[] asFields = sLine.Trim().Split(',');
            // Only fields followed by a comma are values: whatever follows a line's last comma is
            // skipped, and a line with no comma adds nothing.
            for (int i = 0; i < asFields.Length - 1; i++)
            {
                Fix64.SinLut[iIndex++] = Convert.ToInt64(asFields[i].Replace("L", string.Empty).Trim(), 16);
            }
        }
        // A table holding fewer values than SIN_LUT_SIZE fails here rather than inside the trig
        // tests.
        Assert.Equal(Fix64.SIN_LUT_SIZE, iIndex);
        s_bLoaded = true;
    }

    private static string FindTable()
    {
        // Climbs from the test binaries' folder through each parent; the root's Parent is null,
        // which ends the loop.
        for (DirectoryInfo vDir = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory); vDir != null; vDir = vDir.Parent)
        {
            string sPath = Path.Combine(Path.Combine(vDir.FullName, "data"), "SinLut.txt");
            if (File.Exists(sPath))
            {
                return sPath;
            }
        }
        throw new FileNotFoundException("data/SinLut.txt not found above " + AppDomain.CurrentDomain.BaseDirectory);
    }
}

public class MathTests
{
    private static readonly double Step = 1.0 / 4294967296.0;

    public MathTests()
    {
        SinLutLoader.Load();
    }

    [Fact]
    public void ArithmeticIsExactOnRepresentableValues()
    {
        Assert.Equal(Fix64.Parse("2.5"), Fix64.Create(250, 100));
        Assert.Equal((Fix64)10, Fix64.Parse("2.5") * 4);
        Assert.Equal(Fix64.Parse("-1.25"), Fix64.Parse("0.75") - 2);
        Assert.Equal(Fix64.Parse("0.5"), Fix64.FastMul(Fix64.Half, Fix64.One));
        Assert.Equal(Fix64.Parse("1.5"), Fix64.Parse("7.5") % 2);
        Assert.Equal(-2, (int)Fix64.Floor(Fix64.Parse("-1.5")));
        // Halves round to the even neighbour, so 2.5 gives 2 and 3.5 gives 4; the int cast below
        // floors, so -2.25 gives -3.
        Assert.Equal(2, (int)Fix64.Round(Fix64.Parse("2.5")));
        Assert.Equal(4, (int)Fix64.Round(Fix64.Parse("3.5")));
        Assert.Equal(-3, (int)Fix64.Parse("-2.25"));
        Assert.True(Fix64.Parse("0.1") < Fix64.Parse("0.11"));
        Assert.Equal("-0.125", Fix64.Parse("-0.125").ToString());
        // One is 2^32 raw (see One / 3 below); 0.1 × 2^32 = 429496729.6, so Parse rounds to the
        // nearest raw value.
        Assert.Equal(429496730L, Fix64.Parse("0.1").RawValue);
        // Overflowing products saturate at MaxValue rather than wrapping.
        Assert.Equal(Fix64.MaxValue, Fix64.MaxValue * 2);
        Assert.Equal(0.3, (double)(Fix64)0.3f, 7);
    }

    [Fact]
    public void DivisionTruncatesTowardZero()
    {
        Assert.Equal(Fix64.Parse("3.5"), (Fix64)7 / 2);
        Assert.Equal(Fix64.Parse("-3.5"), (Fix64)(-7) / 2);
        // 2^32 / 3 = 1431655765.33; the fraction is dropped for either sign, so the negative
        // result mirrors the positive one.
        Assert.Equal(1431655765L, (Fix64.One / 3).RawValue);
        Assert.Equal(-1431655765L, (-Fix64.One / 3).RawValue);
        Assert.Equal(Fix64.Create(1, 100), Fix64.One / 100);
        Assert.Throws<DivideByZeroException>(() => Fix64.One / Fix64.Zero);
    }

    [Fact]
    public void SqrtIsTheFloorOfTheExactRoot()
    {
        Assert.Equal((Fix64)4, Fix64.Sqrt(16));
        Assert.Equal(Fix64.Half, Fix64.Sqrt(Fix64.Parse("0.25")));
        // sqrt(2) × 2^32 = 6074000999.95, floored to 6074000999.
        Assert.Equal(6074000999L, Fix64.Sqrt(2).RawValue);
        Assert.Equal(7612631323L, Fix64.Sqrt(Fix64.Pi).RawValue);
        Assert.Equal(Fix64.Zero, Fix64.Sqrt(Fix64.Zero));
    }

    [Fact]
    public void SinAndCosFollowTheTable()
    {
        for (int iDeg = -720; iDeg <= 720; iDeg += 7)
        {
            Fix64 fRad = (Fix64)iDeg * Fix64.Deg2Rad;
            double dRad = (double)fRad;
            Assert.InRange((double)Fix64.Sin(fRad) - Math.Sin(dRad), -1e-7, 1e-7);
            Assert.InRange((double)Fix64.Cos(fRad) - Math.Cos(dRad), -1e-7, 1e-7);
        }
        // Sin(π/2) may fall short of One by up to 4 raw units but never exceeds it.
        Assert.InRange((Fix64.One - Fix64.Sin(Fix64.PiOver2)).RawValue, 0L, 4L);
        Assert.Equal(Fix64.Zero, Fix64.Sin(Fix64.Zero));
    }

    [Fact]
    public void SameInputsGiveTheSameBits()
    {
        // The bits are pinned: every machine must give exactly these.
        Assert.Equal(3974959463L, Chain(Fix64.Parse("1.37")).RawValue);
        Assert.Equal(Chain(Fix64.Parse("1.37")).RawValue, Chain(Fix64.Parse("1.37")).RawValue);

        // One vector is built from an int angle and parsed literals, the other from a Fix64 angle
        // and Create; both paths must yield identical bits.
        Vector3d v = Vector3d.RotateWithY(new Vector3d(Fix64.Parse("1.5"), Fix64.Zero, Fix64.Parse("-2.25")), 33);
        v.Normalize();
        Vector3d w = Vector3d.RotateWithY(new Vector3d(Fix64.Create(150, 100), Fix64.Zero, Fix64.Create(-225, 100)), (Fix64)33);
        w.Normalize();
        Assert.Equal(v, w);
        Assert.InRange((double)v.Magnitude(), 1 - 1e-8, 1 + 1e-8);
    }

    private static Fix64 Chain(Fix64 f)
    {
        Fix64 fAcc = f;
        // i runs from 1 to 49, so the division never sees zero, and each round feeds its rounding
        // into the next.
        for (int i = 1; i < 50; i++)
        {
            fAcc = Fix64.Sqrt(fAcc * fAcc + Fix64.Sin(fAcc) * i) / (Fix64)i + Fix64.Cos(fAcc * f);
        }
        return fAcc;
    }
}
