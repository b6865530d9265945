/*
 * Plain record of one user: ID, name, password and admin flag.
 */
namespace KonobaLib
{
    public class User
    {
        public int UserID { get; set; }
        public string Username { get; set; }
        public string Password { get; set; }
        public bool IsAdmin { get; set; }
    }
}
