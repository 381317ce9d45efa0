// State of a task the hero holds (RoleTaskData.nTaskStatus): the same numbers as TASK_STATUS
// and the raw values Hero and NetMsgHandler write (2 accepted and running, 3 finished).
public enum STaskStatus
{
    UNCOMPLETED = 2,
    COMPLETED = 3,
}
