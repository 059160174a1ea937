/*
 * A storage tier whose ItemCost is charged per gigabyte of container size. Identity rests on Id
 * alone: Equals and GetHashCode compare only Id, so tiers with the same Id merge as dictionary
 * keys, for example in ContainerCost.CostSplit. Instances are built by AutoMapper from database
 * rows or DTOs.
 */
using CydeTec.Core;
using CydeTec.Core.Extensions;
using CydeTec.Model.Data.DbModel;
using CydeTec.Model.StorageTiering.Dto;
using CydeTec.Model.Topology;
using AutoMapper;
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq.Expressions;

namespace CydeTec.Model.StorageTiering
{
    public class StorageTier
    {
        protected StorageTier()
        {
        }

        public int Id { get; set; }
        public string Name { get; set; }
        public decimal ItemCost { get; set; }
        public bool IsDefault { get; set; }
        public string Color { get; set; }
        public long TotalSize { get; set; }
        public IEnumerable<int> ContainerIds { get; set; }

        /// <summary>
        /// Returns 0 for a null container, a size of zero or less, or an ItemCost of zero or less.
        /// For example, 2.0 gigabytes at an ItemCost of 0.5 gives 1.0.
        /// </summary>
        public virtual double CalculateContainerCost(Container container)
        {
            if (container == null || container.Size <= 0 || ItemCost <= 0)
            {
                return 0.0D;
            }

            return container.Size.ToGigabytes() * (double)ItemCost;
        }

        #region Factory
        /// <summary>
        /// Mapper is AutoMapper's static instance, so maps from DbStorageTier and StorageTierDto
        /// must be configured before either factory is called.
        /// </summary>
        public static StorageTier Create(DbStorageTier db)
        {
            Guard.NotNull(() => db, db);
            return Mapper.Map<StorageTier>(db);
        }

        public static StorageTier Create(StorageTierDto dto)
        {
            Guard.NotNull(() => dto, dto);
            return Mapper.Map<StorageTier>(dto);
        }
        #endregion

        #region IEquatable & Base Overrides

        /// <summary>
        /// Any StorageTier, including a CompositeStorageTier, equals another StorageTier when their
        /// Ids match.
        /// </summary>
        public override bool Equals(object obj)
        {
            return obj is StorageTier 
                && Equals((StorageTier)obj);
        }

        public bool Equals(StorageTier other)
        {
            return Id == other.Id;
        }

        public override int GetHashCode()
        {
            return Id.GetHashCode();
        }

        #endregion
    }
}
