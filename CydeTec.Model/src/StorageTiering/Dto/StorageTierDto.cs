/*
 * Flat transfer shape for a storage tier. Each formatted string (ItemCost, TotalSize, TotalCost)
 * has a numeric Raw twin, and IsComposite flags the composite tier.
 */
using CydeTec.Core;
using CydeTec.Core.Extensions;
using CydeTec.Model.Data;
using CydeTec.Model.StorageTiering;
using AutoMapper;
using System;
using System.Diagnostics.CodeAnalysis;

namespace CydeTec.Model.StorageTiering.Dto
{
    public class StorageTierDto
    {
        public int Id { get; set; }
        public string Name { get; set; }
        public String ItemCost { get; set; }
        public String TotalSize { get; set; }
        public long TotalSizeRaw { get; set; }
        public String TotalCost { get; set; }
        public decimal TotalCostRaw { get; set; }
        /// <summary>
        /// The attribute ties the grid column "ITEMCOST" to this raw value rather than to the
        /// formatted string.
        /// </summary>
        [JqGridColumnName("ITEMCOST")]
        public decimal ItemCostRaw { get; set; }
        public bool IsDefault { get; set; }
        public string Color { get; set; }
        public string TotalLocations { get; set; }
        public bool IsComposite { get; set; }
    }
}
