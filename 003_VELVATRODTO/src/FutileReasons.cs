/*
 * Futile reason lists: FutileReasons carries a LastUpdated stamp, and DebtorFutileReasons holds
 * one debtor's reasons. FutileReason holds a delivery code with an optional DebtorId and a
 * ReturnOption. FutileDetailLinesData and DebtorFutileReasonsRequest are request shapes that carry
 * a PUDMessageInfo.
 */
using System;
using System.Collections.Generic;

namespace VELVATRO.DTO {
    public class FutileReasons {
        public Int64 LastUpdated { get; set; }
        /// <summary>
        /// Not initialised, so Reasons stays null until set, unlike DebtorFutileReasons.Reasons,
        /// which starts as an empty list.
        /// </summary>
        public List<FutileReason> Reasons { get; set; }

        public FutileReasons () {
        }

    }

    public class DebtorFutileReasons {

        public int DebtorId { get; set; }
        public List<FutileReason>   Reasons { get; set; } = new List<FutileReason>();

        public DebtorFutileReasons() {
        }
    }

    public class FutileReason {
        public Int32    DeliveryCodeId { get; set; }
        public String   Code { get; set; }
        public String   Description { get; set; }
        /// <summary>
        /// DebtorId is nullable, so a reason need not be tied to a debtor.
        /// </summary>
        public Int32?   DebtorId { get; set; }
        public Boolean  IsFutileCode { get; set; }

        public enum ReturnOptions {
            None = 0,
            ReturnToSender = 1,
            ReturnToDepot = 2
        }

        public ReturnOptions ReturnOption { get; set; }

        public FutileReason() {
        }
    }


    public class FutileDetailLinesData {
        public Int32        ConsId { get; set; }
        public Int32        FutileId { get; set; }
        public List<Int32>  DetailIds { get; set; }
        public String       Code { get; set; }
        /// <summary>
        /// legType has no access modifier, so it is private to this class.
        /// </summary>
        Int32        legType { get; set; }

        public PUDMessageInfo msg {get;set;}
    }

    public class DebtorFutileReasonsRequest {
        public List<int>  debtorIds { get; set; }
        public PUDMessageInfo msg { get; set; }
    }
}
