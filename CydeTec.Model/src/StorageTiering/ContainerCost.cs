/*
 * Builds a container's cost summary in one of four ways: from its own tier, from an inherited
 * tier, from its children's tiers, or as zero. Every non-zero path prices through
 * StorageTier.CalculateContainerCost and reads the currency from the supplied callback. CostSplit
 * records the cost per tier. Setters are private, so a result cannot be changed from outside once
 * a factory returns it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using CydeTec.Core;
using CydeTec.Model.Topology;

namespace CydeTec.Model.StorageTiering
{
    public class ContainerCost
    {
        /// <summary>
        /// CreateZeroCost relies on this empty dictionary so that CostSplit is never null.
        /// </summary>
        public ContainerCost()
        {
            CostSplit = new Dictionary<StorageTier, double>();
        }

        public virtual StorageTier LocalTier { get; private set; }
        public virtual StorageTier InheritedTier { get; private set; }
        public virtual double Cost { get; private set; }
        public virtual IDictionary<StorageTier, double> CostSplit { get; private set; }
        public virtual string Currency { get; private set; }

        /// <summary>
        /// Requires the container and its own StorageTier. The whole cost lands on that tier, which
        /// becomes LocalTier; InheritedTier stays null.
        /// </summary>
        public static ContainerCost CreateFromLocalTier(Container container, Func<string> getCurrency)
        {
            Guard.NotNull(() => container, container);
            Guard.NotNull(() => getCurrency, getCurrency);
            Guard.ArgumentNull(container.StorageTier, "container.StorageTier");

            var cost = container.StorageTier.CalculateContainerCost(container);

            return new ContainerCost
            {
                LocalTier = container.StorageTier,
                Cost = cost,
                Currency = getCurrency(),
                CostSplit = new Dictionary<StorageTier, double>{{ container.StorageTier, cost}}
            };
        }


        public static ContainerCost CreateFromInheritedTier(Container container, StorageTier tier, Func<string> getCurrency)
        {
            // A null tier returns zero before the guards run, so a null container or callback is
            // not rejected on this path.
            if (tier == null)
            {
                return CreateZeroCost(getCurrency);
            }

            Guard.NotNull(() => container, container);
            Guard.NotNull(() => getCurrency, getCurrency);

            var cost = tier.CalculateContainerCost(container);

            return new ContainerCost
            {
                InheritedTier = tier,
                Cost = cost,
                Currency = getCurrency(),
                CostSplit = new Dictionary<StorageTier, double>{{ tier, cost}}
            };
        }

        /// <summary>
        /// Sums the costs of the children per tier. When no child has a tier, it prices the
        /// container itself with the default tier instead.
        /// </summary>
        public static ContainerCost CreateFromChildren(Container container, ICollection<Container> children, StorageTier defaultTier, Func<string> getCurrency)
        {
            Guard.NotNull(() => container, container);
            Guard.NotNull(() => children, children);
            Guard.NotNull(() => getCurrency, getCurrency);
            
            // An empty children collection gives false here, so it falls into the default-tier
            // branch.
            var hasTierAssigned = children.Any(c => c.StorageTier != null);

            // If no children have a tier assigned, we just set the cost to be the same as this container.
            var costSplit = new Dictionary<StorageTier, double>();

            if (!hasTierAssigned)
            {
                if (defaultTier == null)
                {
                    return CreateZeroCost(getCurrency);
                }

                // Prices the parent container as a whole, not its children one by one.
                var cost = defaultTier.CalculateContainerCost(container);

                return new ContainerCost
                {
                    InheritedTier = defaultTier,
                    Cost = cost,
                    Currency = getCurrency(),
                    CostSplit = new Dictionary<StorageTier, double> { { defaultTier, cost } }
                };
            }

            foreach (var child in children)
            {
                // A child without its own tier is priced with the default tier. If neither exists,
                // the child adds nothing.
                var childTier = child.StorageTier ?? defaultTier;

                if (childTier == null)
                {
                    continue;
                }

                // Costs add up per tier. For example, children priced X:3, X:1 and default D:2
                // give a split of {X:4, D:2} and a total of 6.
                if (!costSplit.ContainsKey(childTier))
                {
                    costSplit.Add(childTier, childTier.CalculateContainerCost(child));
                }
                else
                {
                    costSplit[childTier] += childTier.CalculateContainerCost(child);
                }
            }

            var totalCost = costSplit.Values.Sum();

            // This uses each child's own tier, not the default fallback, so a child without a tier
            // counts as a distinct null entry. With the example above, {X, null} has two entries,
            // which yields a composite tier.
            var distinctTiers = children.Select(c => c.StorageTier).Distinct().ToList();

            // With exactly one distinct tier, Single returns it; otherwise a new composite tier is
            // created.
            var inheritedTier = distinctTiers.Count > 1
                ? CompositeStorageTier.Create()
                : distinctTiers.Single();

            return new ContainerCost
            {
                InheritedTier = inheritedTier,
                Cost = totalCost,
                Currency = getCurrency(),
                CostSplit = costSplit
            };
        }

        /// <summary>
        /// Cost stays 0, both tier properties stay null and CostSplit is the empty dictionary from
        /// the constructor.
        /// </summary>
        public static ContainerCost CreateZeroCost(Func<string> getCurrency)
        {
            return new ContainerCost
            {
                Currency = getCurrency()
            };
        }
    }
}
