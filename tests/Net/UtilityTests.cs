/*
 * Checks utility types: timers, the cross-thread WaitingLock, math helpers, ThreadsafeSet, RTF
 * output, number formatting, and registry, security and metadata wrappers. It ends by checking
 * that StdVboMoniker allocates and frees its own index lists and can also view a native SStdVbo.
 */
using System;
using System.Drawing;
using System.Threading;
using Jalrono;
using Jalrono.Net;
using Xunit;

namespace Tests.Net
{
	public class UtilityTests
	{
		[Fact]
		public void TimersMeasureElapsedTime()
		{
			Jalrono.Net.Timer xTimer = new Jalrono.Net.Timer();
			double dStart = xTimer.Start();
			TimerSimple.Start();
			Thread.Sleep(30);
			double dElapsed = xTimer.ElapsedMilliseconds();
			Assert.InRange(dElapsed, 25, 5000);
			Assert.InRange(TimerSimple.ElapsedMilliseconds(), 25, 5000);
			// Restarting returns a timestamp no earlier than the previous start plus the measured
			// time, and resets the elapsed count.
			Assert.True(xTimer.Start() >= dStart + dElapsed);
			Assert.InRange(xTimer.ElapsedMilliseconds(), 0, 25);
		}

		[Fact]
		public void WaitingLockBlocksOtherThreadsUntilUnlocked()
		{
			WaitingLock xLock = new WaitingLock();
			xLock.Lock();
			bool bEntered = false;
			Thread xOther = new Thread(() => { xLock.Lock(); bEntered = true; xLock.Unlock(); });
			xOther.Start();
			// While the lock is held, the other thread stays blocked, so a 100 ms join times out.
			Assert.False(xOther.Join(100));
			Assert.False(bEntered);
			xLock.Unlock();
			Assert.True(xOther.Join(2000));
			Assert.True(bEntered);
			// After the last unlock, the wait handle is signaled.
			Assert.True(xLock.WaitHandle.WaitOne(0));
		}

		[Fact]
		public void HelpersClampCompareCollectAndFormat()
		{
			Assert.Equal(5, Jalrono.Net.Math.Clamp(9, 0, 5));
			Assert.Equal(0.5f, Jalrono.Net.Math.Clamp(0.5f, 0f, 1f));
			// A negative tolerance of -0.1 still accepts a difference of 0.05.
			Assert.True(Jalrono.Net.Math.ApproxEqual(1.0, 1.05, -0.1));
			Assert.False(Jalrono.Net.Math.ApproxEqual(1f, 1.2f, 0.1f));
			// A 3-4-5 triangle, so the distance is exactly 5.
			Assert.Equal(5.0, Vector2D.Distance(new Vector2D(4, 5), new Vector2D(1, 1)));

			ThreadsafeSet<int> xSet = new ThreadsafeSet<int>();
			Assert.True(xSet.TryAddItem(1));
			Assert.False(xSet.TryAddItem(1));
			Assert.Equal(new[] { 1 }, xSet.RemoveAll());
			Assert.Equal(0, xSet.Count);

			RTF xRtf = new RTF();
			xRtf.AppendLine("a{b}", Color.Red, 20);
			// Braces are escaped. Black is colour index 0 and red is index 1. Size 20 becomes
			// \fs20, and the closing paragraph reverts to \cf0 and \fs24.
			Assert.Equal("{\\rtf1 {\\colortbl \\red0\\green0\\blue0;\\red255\\green0\\blue0; }{\\cf1\\fs20 a\\{b\\}}{\\cf0\\fs24 \\par}}", xRtf.ToString());

			Assert.Equal("2.5", 2.5.ToString(NumberFormat.DorbemexNFI));

			Assert.False(Security.VerifyAssembly(typeof(Property).Assembly));
			Assert.Null(Reg.GetValues("NoSuchUpgradeCode", "0.0"));
			using (MetaData xMeta = new MetaData())
			{
				// Assigning from an empty MetaData leaves zero elements, yet the data pointer is
				// still non-null.
				Assert.Equal(0u, xMeta.op_Assign(new MetaData()).GetElementCount());
				Assert.NotEqual(IntPtr.Zero, xMeta.GetDataIntPtr());
			}
		}

		[Fact]
		public unsafe void VboMonikerOwnsItsIndexLists()
		{
			StdVboMoniker xVbo = new StdVboMoniker();
			// Allocates two index lists, of lengths 3 and 2.
			xVbo.NewIndexListArrays(new uint[] { 3, 2 });
			Assert.Equal(2u, xVbo.uIndexListCount);
			Assert.Equal(2u, xVbo.puIndexListLengths[1]);
			xVbo.ppuIndexLists[0][2] = 7;
			xVbo.Dispose();
			// Dispose frees the lists, nulls the pointer and zeroes the count.
			Assert.True(xVbo.ppuIndexLists == null);
			Assert.Equal(0u, xVbo.uIndexListCount);

			SStdVbo xNative = new SStdVbo { eMode = EGlDrawMode.ID.LINES, iCount = 4, bUseColor = 1 };
			// This moniker is built over a native struct and reads its fields; a 1 flag reads as
			// true and an unset flag as false.
			StdVboMoniker xView = new StdVboMoniker(&xNative);
			Assert.Equal(EGlDrawMode.ID.LINES, xView.eMode);
			Assert.True(xView.bUseColor);
			Assert.False(xView.bUseVertex);
		}
	}
}
