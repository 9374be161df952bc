/*
 * Declares what a stage record must expose: a nullable ID, timestamps, name, category and an
 * active flag.
 */
using System;

namespace VELVATRO.DTO {
    public interface IStage {
        long? ID { get; set; }
        DateTime Created_at { get; set; }
        DateTime Updated_at { get; set; }
        string Name { get; set; }
        string Category { get; set; }
        bool Active { get; set; }
    }
}
