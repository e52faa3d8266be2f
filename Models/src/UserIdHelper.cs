namespace Models
{
    public static class UserIdHelper
    {
        /// <summary>
        /// Real accounts get positive ids and 0 means nobody, so robots are given negative ids.
        /// </summary>
        public static bool IsRobot(int userId)
        {
            return userId < 0;
        }
    }
}
