/*
 * State of a job sent in a JobChangeStateRequest, written as its number.
 */
namespace ZalvoTia.Net.DorronorServer;

public enum JobState
{
    Accepted,
    Completed,
    Failed
}
