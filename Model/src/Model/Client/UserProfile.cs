namespace Model.Client
{
    /// <summary>
    /// Profile of the logged-in user, as the login server returns it.
    /// </summary>
    public sealed class UserProfile
    {
        public UserProfile(string name, string nameEn, string secondName, string secondNameEn, string email, string privateId, string userId)
        {
            Name = name;
            NameEn = nameEn;
            SecondName = secondName;
            SecondNameEn = secondNameEn;
            Email = email;
            PrivateId = privateId;
            UserId = userId;
        }

        public string Name { get; }

        public string NameEn { get; }

        public string SecondName { get; }

        public string SecondNameEn { get; }

        public string Email { get; }

        public string PrivateId { get; }

        public string UserId { get; }
    }
}
