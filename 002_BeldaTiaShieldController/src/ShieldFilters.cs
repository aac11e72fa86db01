/*
 * Lists the IDs of rules currently installed in one native filter layer. GetConfiguredFiltersIds
 * asks the native library for the layer's array of filter pointers and its length, then wraps each
 * pointer in a non-owning ShieldFilter to read its ID. Dispose passes the array and its length
 * back to the native free call.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace BeldaTia.ShieldController
{
    public class ShieldFilters : IDisposable
    {
        /// <summary>
        /// Native array of filter pointers and its element count, both set by the latest
        /// ShieldGetFiltersForLayer call.
        /// </summary>
        private IntPtr filtersArrayPtr = IntPtr.Zero;
        private ulong filtersArraySize;
        private bool isDisposed;

        ~ShieldFilters()
        {
            Dispose(false);
        }

        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
            if (isDisposed)
            {
                return;
            }

            ShieldFreeShieldFilters(filtersArrayPtr,
                filtersArraySize);


            isDisposed = true;
        }

        public List<Guid> GetConfiguredFiltersIds(Layer layer)
        {
            List<Guid> listOfIds = new List<Guid>();
            ShieldGetFiltersForLayer(ConvertToShieldLayer(layer));
            for (ulong i = 0; i < filtersArraySize; i++)
            {
                // Each element is a pointer, so element i sits at i times the pointer size; the
                // third element is at offset 16 in a 64-bit process.
                int offset = (int) i*IntPtr.Size;
                IntPtr filterPointer = Marshal.ReadIntPtr(filtersArrayPtr,
                                                          offset);
                // Non-owning wrapper, because these filters belong to the array freed in Dispose.
                ShieldFilter shieldFilter = new ShieldFilter(filterPointer);
                Guid id = Guid.Empty;
                shieldFilter.FilterGetId(ref id);
                listOfIds.Add(id);
            }

            return listOfIds;
        }

        private void ShieldGetFiltersForLayer(ShieldLayer layer)
        {
            ShieldError shieldError = ShieldInterop.ShieldGetFiltersForLayer(layer,
                out filtersArrayPtr,
                out filtersArraySize);
            ShieldInterop.HandleShieldError(shieldError,
                "ShieldGetFiltersForLayer");
        }

        /// <summary>
        /// Maps the public layer enum to the native one; any other value throws
        /// ArgumentOutOfRangeException.
        /// </summary>
        private ShieldLayer ConvertToShieldLayer(Layer layer)
        {
            switch (layer)
            {
                case Layer.Inbound:
                    return ShieldLayer.LayerInbound;
                case Layer.Outbound:
                    return ShieldLayer.LayerOutbound;
                case Layer.Forward:
                    return ShieldLayer.LayerForward;
                case Layer.Connect:
                    return ShieldLayer.LayerConnect;
                default:
                    throw new ArgumentOutOfRangeException($"Layer {layer} is not valid");
            }
        }

        private void ShieldFreeShieldFilters(IntPtr filters,
                                             ulong size)
        {
            if (filtersArrayPtr != IntPtr.Zero)
            {
                ShieldError freeFiltersShieldError = ShieldInterop.ShieldFreeShieldFilters(filters,
                                                                size);
                ShieldInterop.HandleShieldError(freeFiltersShieldError,
                                                "ShieldFreeShieldFilters");
            }
        }
    }
}
