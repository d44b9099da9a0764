/*
 * Drives Module1's static state from xUnit. Machine writes the hardware fields, and the tests read
 * back the memory tiers, the recommended tier, mode flags, bit counts, bounded string copy and
 * allocation. Further tests cover the reference-counted exit lock, the language support handle,
 * the failing module start and domain unload. All of this state is static and shared between
 * tests, so each test first sets what it reads: Machine, NoExitLock, or direct writes to the
 * counters and flags.
 */
using System;
using Xunit;
using Device = lannedex.peripheral.input_physical_device;

namespace Part001.Tests
{
    public unsafe class Module1Tests
    {
        /// <summary>
        /// Sizes are given in MB and shifted left by 20 into bytes, so 16000 becomes 16000 ×
        /// 1048576. Both shader versions get the same value.
        /// </summary>
        private static void Machine(ulong memoryMB, ulong dedicatedMB, ulong sharedMB, bool unified, uint vendor = 0x10DE, float shaders = 5f)
        {
            Module1.systemMemory = memoryMB << 20;
            Module1.dedicatedVideoMemory = dedicatedMB << 20;
            Module1.sharedVideoMemory = sharedMB << 20;
            Module1.unifiedMemory = unified;
            Module1.vendorId = vendor;
            Module1.pixelShaderVersion = Module1.vertexShaderVersion = shaders;
        }

        /// <summary>
        /// Forcing the count to 1 makes the single release drop the lock, whatever earlier tests
        /// left behind; the test at 899 then finds TryEnterExitLock false.
        /// </summary>
        private static void NoExitLock()
        {
            Module1.exitLockRefCount = 1;
            Module1.ReleaseExitLock();
        }

        [Fact]
        public void ModuleAnswersForAMachine()
        {
            Machine(16000, 4000, 8000, false);
            Assert.Equal(0u, Module1.GetSystemMemoryTier());
            // The argument does not change the system size (0 at 837 gives the same). The video
            // results match rounding up to a multiple of the argument: 4000 becomes 4096 for 1024,
            // and 8000 stays 8000 for 16.
            Assert.Equal(16000, Module1.GetSystemMemoryMB(1000));
            Assert.Equal(4096, Module1.GetDedicatedVideoMemoryMB(1024));
            Assert.Equal(8000, Module1.GetSharedVideoMemoryMB(16));
            Assert.Equal(1u, Module1.GetVideoMemoryTier());
            Assert.Equal(1u, Module1.GetRecommendedGraphicsTier());
            Assert.False(Module1.IsLowVideoMemory());
            // The mask has four set bits at the top and four at the bottom, giving 8.
            Assert.Equal(8u, Module1.CountSetBits(0xF00000000000000Ful));
            Assert.Equal(6, Module1.ToNativeMode(0));

            char* text = stackalloc char[8];
            fixed (char* source = "tiers")
            {
                // "tiers" is 5 characters plus a terminator, which fits in 8, so the copy returns
                // 0.
                Assert.Equal(0, Module1.StringCchCopyW(text, 8ul, source));
            }
            Assert.Equal("tiers", new string(text));
            Assert.True(Module1.Allocate((std.wchar_allocator*)null, 0ul) == null);

            NoExitLock();
            Assert.True(Module1.InitializeExitLock());
            Assert.True(Module1.TryEnterExitLock() && Module1.TryExitExitLock());
            Module1.ReleaseExitLock();

            // LanguageSupport is 8 bytes. A string set as its handle target reads back, and after
            // destruction the whole 8 bytes read as 0.
            var support = default(CrtImplementationDetails.LanguageSupport);
            Module1.ConstructLanguageSupport(&support);
            Module1.SetHandleTarget((gcroot*)&support, "message");
            Assert.Equal("message", Module1.GetHandleTarget((gcroot*)&support));
            Module1.DestructLanguageSupport(&support);
            Assert.Equal(0L, *(long*)&support);

            Assert.False(Module1.IsConnected(null));
            Assert.Equal(Device.device_type.unknown, Module1.GetDeviceType((Device*)null));
            Assert.Equal(-1, Module1.FindObject(null, default(Device.object_type), 0));
            var id = default(_GUID);
            fixed (char* name = "speakers")
            {
                // The callback keeps the pointers themselves, so the check compares addresses. It
                // has to stay inside the fixed block, where name is still pinned.
                Assert.Equal(1, Module1.SoundDeviceEnumCallback(&id, name, null, null));
                Assert.True(Module1.soundDeviceId == &id && Module1.soundDeviceDescription == name);
            }
        }

        [Fact]
        public void TiersRoundUpThenCompareWithTheirThresholds()
        {
            // Each pair sits on either side of a boundary, one MB apart. System memory changes
            // tier between 7296 and 7297 and between 14720 and 14721; dedicated video between 2032
            // and 2033.
            Machine(7296, 2032, 0, false);
            Assert.Equal(3u, Module1.GetSystemMemoryTier());
            Assert.Equal(3u, Module1.GetVideoMemoryTier());
            Assert.True(Module1.IsLowVideoMemory());
            Machine(7297, 2033, 0, false);
            Assert.Equal(1u, Module1.GetSystemMemoryTier());
            Assert.Equal(1u, Module1.GetVideoMemoryTier());
            Machine(14720, 8177, 0, false);
            Assert.Equal(1u, Module1.GetSystemMemoryTier());
            Assert.Equal(0u, Module1.GetVideoMemoryTier());
            Machine(14721, 1024, 1024, false);
            Assert.Equal(0u, Module1.GetSystemMemoryTier());
            Assert.Equal(2u, Module1.GetVideoMemoryTier());
            Assert.Equal(14721, Module1.GetSystemMemoryMB(0));

            // With unified set, 4096 MB dedicated counts as low video memory, whereas 4000 MB
            // without it did not (786).
            Machine(8192, 4096, 4096, true);
            Assert.Equal(1u, Module1.GetVideoMemoryTier());
            Assert.True(Module1.IsLowVideoMemory());
            Machine(8192, 512, 1024, true);
            Assert.Equal(3u, Module1.GetVideoMemoryTier());
        }

        [Fact]
        public void RecommendedTierFollowsShadersAndVendor()
        {
            // At 8192 MB of video memory, the result depends on the vendor: 0x1002 gives 0 and
            // 0x8086 gives 2. 0x8086 falls to 3 at 512 MB, and an unlisted vendor or shader
            // version 4.9 also gives 3.
            Machine(8192, 8192, 0, false, 0x1002);
            Assert.Equal(0u, Module1.GetRecommendedGraphicsTier());
            Machine(8192, 8192, 0, false, 0x8086);
            Assert.Equal(2u, Module1.GetRecommendedGraphicsTier());
            Machine(8192, 512, 0, false, 0x8086);
            Assert.Equal(3u, Module1.GetRecommendedGraphicsTier());
            Machine(8192, 8192, 0, false, 0x1234);
            Assert.Equal(3u, Module1.GetRecommendedGraphicsTier());
            Machine(8192, 8192, 0, false, 0x10DE, 4.9f);
            Assert.Equal(3u, Module1.GetRecommendedGraphicsTier());
        }

        [Fact]
        public void ModeFlagsAndBitCount()
        {
            // The low values 0, 1, 2 and 3 map to 6, 2, 4 and 0. For 8|4 the low part is 0, so 6
            // is joined by 8 and 16, giving 30.
            Assert.Equal(0, Module1.ToNativeMode(3));
            Assert.Equal(2, Module1.ToNativeMode(1));
            Assert.Equal(4, Module1.ToNativeMode(2));
            Assert.Equal(6 | 8 | 16, Module1.ToNativeMode(8 | 4));
            Assert.Equal(64u, Module1.CountSetBits(ulong.MaxValue));
            Assert.Equal(1u, Module1.CountSetBits(1ul << 63));
            Assert.Equal(0u, Module1.CountSetBits(0ul));
        }

        [Fact]
        public void CopyAndAllocationsKeepTheirBounds()
        {
            char* text = stackalloc char[4];
            // The 'x' shows whether a rejected call wrote into the buffer. A zero size leaves it
            // untouched, while a size of 2^31 writes a terminator.
            text[0] = 'x';
            fixed (char* source = "hello")
            {
                Assert.Equal(-2147024809, Module1.StringCchCopyW(text, 0ul, source));
                Assert.Equal('x', text[0]);
                Assert.Equal(-2147024809, Module1.StringCchCopyW(text, 2147483648ul, source));
                Assert.Equal('\0', text[0]);
                // Room for 4 copies while copied + 1 < 4, so "hel" and a terminator. The next
                // source character 'l' is not the end, which gives -2147024774.
                Assert.Equal(-2147024774, Module1.StringCchCopyW(text, 4ul, source));
                Assert.Equal("hel", new string(text));
            }
            // A second argument equal to the third passes; one above it, or 0, gives -2147024809.
            Assert.Equal(0, Module1.ValidateDestination(null, 10ul, 10ul));
            Assert.Equal(-2147024809, Module1.ValidateDestination(null, 11ul, 10ul));
            Assert.Equal(-2147024809, Module1.ValidateDestination(null, 0ul, 10ul));

            // A count whose size would wrap round to 0 asks for the largest block instead of returning none.
            Assert.True(Module1.Allocate((std.hz*)null, 0ul) == null);
            // The test only asks for an exception of some type for a count of 2^61.
            Assert.ThrowsAny<Exception>(() => { Module1.Allocate((std.tagSIZE_allocator*)null, 1ul << 61); });
        }

        [Fact]
        public void ExitLockLivesWhileItHasReferences()
        {
            NoExitLock();
            Assert.False(Module1.TryEnterExitLock());
            // Two initialisations share one object with a count of 2. The first release keeps the
            // lock; the second frees it, and GetExitLock becomes null.
            Module1.InitializeExitLock();
            object lockObject = Module1.GetExitLockObject();
            Module1.InitializeExitLock();
            Assert.Same(lockObject, Module1.GetExitLockObject());
            Assert.Equal(2, Module1.exitLockRefCount);
            Module1.ReleaseExitLock();
            Assert.True(Module1.IsExitLockInitialized());
            Module1.ReleaseExitLock();
            Assert.False(Module1.IsExitLockInitialized());
            Assert.True(Module1.GetExitLock() == null);
        }

        [Fact]
        public void FailedStartCleansUpAndReportsTheStep()
        {
            Module1.domainCount = 0;
            Module1.initialized = 0;
            // The flag is set beforehand to show that the failure path clears it.
            Module1.perProcessExitOwed = true;
            var support = default(CrtImplementationDetails.LanguageSupport);
            Module1.ConstructLanguageSupport(&support);
            // The pointer is copied into h so the lambda captures only that pointer; writing
            // &support inside the lambda would take the address of a captured local, which C#
            // rejects.
            CrtImplementationDetails.LanguageSupport* h = &support;
            var error = Assert.Throws<CrtImplementationDetails.ModuleLoadException>(() => Module1.Initialize(h));
            // Under Mono the native step stops the start: HasPerProcess, a native of the image, has no code here.
            Assert.Equal("The C++ module failed to load during native initialization.\n", error.Message);
            Assert.NotNull(error.InnerException);
            // Progress left at Started shows that the failure came during the native step.
            // domainCount and initialized stay 0.
            Assert.Equal(CrtImplementationDetails.Progress.Started, Module1.nativeProgress);
            Assert.Equal(0, Module1.domainCount);
            Assert.Equal(0, Module1.initialized);
            Assert.False(Module1.perProcessExitOwed);
            Module1.DestructLanguageSupport(&support);
        }

        [Fact]
        public void DomainUnloadRunsOnceAndTheLastReferenceEndsTheModule()
        {
            // Two domains hold the module. The repeated first call changes nothing until
            // ResetUninitialized, and only the call that brings the count to 0 clears
            // perProcessExitOwed.
            Module1.initialized = 1;
            Module1.uninitialized = 0;
            Module1.domainCount = 2;
            Module1.perProcessExitOwed = true;
            Module1.DomainUnload(null, EventArgs.Empty);
            Module1.DomainUnload(null, EventArgs.Empty);
            Assert.Equal(1, Module1.domainCount);
            Assert.True(Module1.perProcessExitOwed);
            Module1.ResetUninitialized();
            Module1.DomainUnload(null, EventArgs.Empty);
            Assert.Equal(0, Module1.domainCount);
            Assert.False(Module1.perProcessExitOwed);
            Module1.ResetInitialized();
        }
    }
}
