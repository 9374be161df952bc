/*
 * Holds a read-only collection of DTBranch and exposes that same collection as IBranches.List
 * through interface covariance, without copying; a null List stays null.
 */
using System.Collections.Generic;
using Obdero.Contracts.Frontend.Branches;

namespace Obdero.Client.Infrastructure.Services.Api.Branches.DTClasses
{
    internal class DTBranches : IBranches
    {
        public IReadOnlyCollection<DTBranch> List { get; set; }
        #region IBranches implementation

        IReadOnlyCollection<IBranch> IBranches.List => List;

        #endregion
    }
}
