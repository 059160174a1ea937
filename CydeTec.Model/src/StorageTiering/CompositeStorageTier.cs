/*
 * A storage tier whose Name is fixed to "composite". ContainerCost uses it to label a container
 * whose children sit in more than one tier.
 */
using CydeTec.Core;
using CydeTec.Core.Extensions;
using CydeTec.Model.Data.DbModel;
using AutoMapper;
using System.Diagnostics.CodeAnalysis;
using System.Linq.Expressions;
using CydeTec.Model.StorageTiering.Dto;
using CydeTec.Model.Topology;

namespace CydeTec.Model.StorageTiering
{
    public class CompositeStorageTier : StorageTier
    {
        /// <summary>
        /// The constructor is protected, so instances come only from Create or from subclasses.
        /// </summary>
        protected CompositeStorageTier()
        {
            Name = "composite"; 
        }

        public static CompositeStorageTier Create()
        {
            return new CompositeStorageTier();
        }
    }
}
