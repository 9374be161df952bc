/*
 * Describes a despatch message with sender, text, ids, send and receive times and a read flag,
 * plus a named list type for collections of them.
 */
using System;
using System.Collections.Generic;

namespace VELVATRO.DTO
{
    /// <summary>
    /// DespatchMessagesList adds nothing to List&lt;DespatchMessage&gt; beyond a named type and an
    /// empty constructor.
    /// </summary>
    public class DespatchMessagesList : List<DespatchMessage>
    {
        public DespatchMessagesList()
        {
        }
    }

    public class DespatchMessage
    {
        public string From { get; set; }
        public string Message { get; set; }
        public int MessageId { get; set; }
        public DateTime SentAt { get; set; }
        public int InReplyToId { get; set; }
        public int ConsignmentId { get; set; }
        public string JobNumber { get; set; }
        public bool IsRead { get; set; }
        /// <summary>
        /// RcvdAt is nullable while SentAt is not, so only the receive time can be absent.
        /// </summary>
        public DateTime? RcvdAt { get; set; }
    }
}
