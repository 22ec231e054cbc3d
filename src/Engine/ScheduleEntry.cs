    /// <summary>
    /// Holds one schedule record as eight private fields, each read and written through a Get/Set
    /// method pair with no checks, so any value is stored as given, including null strings or
    /// timestamps that are out of order. GetContextId and GetLabel both return the label field.
    /// </summary>
    public sealed class ScheduleEntry {
        private string label;
        private ReportFactory.PeriodType kind;
        /// <summary>
        /// All three timestamps stay DateTime.MinValue until they are set; nothing here requires
        /// createdAt, startedAt and endedAt to be in order.
        /// </summary>
        private System.DateTime createdAt;
        private System.DateTime startedAt;
        private System.DateTime endedAt;
        private bool isActive;
        private string source;
        private string target;

        /// <summary>
        /// Leaves every field at its default: null strings, false for isActive and the zero value
        /// of the enum for kind.
        /// </summary>
        public ScheduleEntry() {
        }

        public string GetLabel() {
            return label;
        }

        /// <summary>
        /// Returns label rather than a separate field, so SetLabel changes the value that both
        /// getters report.
        /// </summary>
        public string GetContextId() {
            return label;
        }

        public void SetLabel(string value) {
            label = value;
        }

        public ReportFactory.PeriodType GetKind() {
            return kind;
        }

        public void SetKind(ReportFactory.PeriodType value) {
            kind = value;
        }

        public System.DateTime GetCreatedAt() {
            return createdAt;
        }

        public void SetCreatedAt(System.DateTime value) {
            createdAt = value;
        }

        public System.DateTime GetStartedAt() {
            return startedAt;
        }

        public void SetStartedAt(System.DateTime value) {
            startedAt = value;
        }

        public System.DateTime GetEndedAt() {
            return endedAt;
        }

        public void SetEndedAt(System.DateTime value) {
            endedAt = value;
        }

        public bool GetIsActive() {
            return isActive;
        }

        public void SetIsActive(bool value) {
            isActive = value;
        }

        public string GetSource() {
            return source;
        }

        public void SetSource(string value) {
            source = value;
        }

        public string GetTarget() {
            return target;
        }

        public void SetTarget(string value) {
            target = value;
        }
    }
