namespace WelviTro.FsFsdb {
    /// <summary>
    /// Three views the competition tool can switch between.
    /// </summary>
    internal enum FsTab {
        TabCompetition,
        TabParticipants,
        TabTasks
    }

    /// <summary>
    /// One participant's evaluation request, carrying an attached note.
    /// </summary>
    public struct ParticipantEvalRequest
    {
        public int ParticipantId;
        public string Note;
    }
}

namespace WelviTro.FsFsdb {
    /// <summary>
    /// What the task dialog is opened for.
    /// </summary>
    internal enum TaskDlgAction {
        New,
        Edit,
        Copy
    }
}
