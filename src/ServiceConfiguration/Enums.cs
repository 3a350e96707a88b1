/*
 * Enums with explicit integer codes, plus result interfaces for web calls. IWebServiceResult
 * carries an error code and message and a read-only success flag. The generic form adds a typed
 * payload.
 */
namespace rentaLix.ServiceConfiguration
{
    public enum MessageType
    {
        INBOX = 0,
        SENT = 1
    }

    public enum TemperamentSettings
    {
        Good = 1,
        Average = 2,
        Aggressive = 3
    }

    public enum UserRole
    {
        ProfessionalBeeKeeper = 14,
        NonBeeKeeper = 12,
        ByStander = 15,
        BeeInspector = 20,
        SwarmWatch = 40
    }

    public enum DayTime
    {
        Morning = 1,
        Afternoon = 2,
        Evening = 3,
        Night = 4
    }

    public enum InMailType
    {
        ApiaryMessage = 1,
        /// <summary>
        /// Values do not follow declaration order: Swarm is 3 and NewUser is 2, so compare by
        /// value, not position.
        /// </summary>
        Treatment = 4,
        Swarm = 3,
        NewUser = 2
    }

    public enum TrafficLightTypes
    {
        Human = 1,
        Bird = 2,
        Fish = 3,
        Bees = 4,
        Aquatic = 5,
        Bumblebee =6,
        Other = 7
    }

    public enum VerificationType
    {
        Mobile = 1,
        Email = 2,
        Both = 3
    }

    public enum SwarmType
    {
        /// <summary>
        /// No explicit values, so Bees is 0, Wasps is 1 and Other is 2; reordering them changes
        /// their numbers.
        /// </summary>
        Bees,
        Wasps,
        Other
    }

    public interface IWebServiceResult
    {
        int ErrorCode { get; set; }
        string ErrorMessage { get; set; }
        bool IsSuccess { get; }
    }

    public interface IWebServiceResult<TData> : IWebServiceResult
    {
        TData Data { get; set; }
    }

    public enum CollectorStatus
    {
        New = 1,
        Pending = 2,
        Unsuccessful = 3,
        Successful = 4,
        Abandoned = 5,
        Failed = 6
    };
}
