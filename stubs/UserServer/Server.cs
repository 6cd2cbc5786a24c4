// Stand-in for the game's own user server (in-game phone numbers, friend numbers, gifts, title data, ad views): plain in-process state that UserManager calls.
using System.Collections.Generic;

namespace UserServer
{
    public static class Server
    {
        private const int MaxGifts = 3;

        private class User
        {
            public string Name;
            public List<int> Friends = new List<int>();
            public List<string> Gifts = new List<string>();
            public int[] AdVideos = new int[3];
        }

        private static Dictionary<int, User> _users;
        private static int _nextNumber;
        // Read by GetTitleData; tests may change it.
        public static Dictionary<string, string> TitleData;
        // Promotion gift codes: code -> {category, item}; each is collected once.
        public static Dictionary<string, int[]> GiftCodes;

        static Server()
        {
            Reset();
        }

        public static void Reset()
        {
            _users = new Dictionary<int, User>();
            _nextNumber = 1000000;
            TitleData = new Dictionary<string, string> { { "misionAvailbe", "0" }, { "misionAvailbeUpdateName", "" } };
            GiftCodes = new Dictionary<string, int[]>();
        }

        // Registers name under number and returns the number; 0 gets a new 7-digit number (the phone
        // number is "0934" and these digits).
        public static int Register(string name, int number)
        {
            if (number == 0)
            {
                while (_users.ContainsKey(_nextNumber))
                    _nextNumber++;
                number = _nextNumber;
            }
            if (!_users.ContainsKey(number))
                _users[number] = new User();
            _users[number].Name = name;
            return number;
        }

        // 6 own number, 0 never issued, 7 issued but without a named owner, 4 already taken,
        // 3 maxFriends reached, 2 the friend has all his gifts, 1 done (the friend gets a gift with my name).
        public static int FriendRequest(int myNumber, int friendNumber, int maxFriends)
        {
            User me = _users[myNumber];
            if (friendNumber == myNumber)
                return 6;
            if (!_users.ContainsKey(friendNumber))
                return 0;
            User friend = _users[friendNumber];
            if (string.IsNullOrEmpty(friend.Name))
                return 7;
            if (me.Friends.Contains(friendNumber))
                return 4;
            if (me.Friends.Count >= maxFriends)
                return 3;
            if (friend.Gifts.Count >= MaxGifts)
                return 2;
            me.Friends.Add(friendNumber);
            friend.Gifts.Add(me.Name);
            return 1;
        }

        public static List<int> FriendNumbers(int number)
        {
            return new List<int>(_users[number].Friends);
        }

        // Names of the friends who gave this user a gift, oldest first.
        public static List<string> Gifts(int number)
        {
            return new List<string>(_users[number].Gifts);
        }

        // Counts an ad video of system (0 tapsell, 1 dgad, 2 tapligh) watched by the user; returns its new count.
        public static int AdVideoWatched(int number, int system)
        {
            return ++_users[number].AdVideos[system];
        }

        public static Dictionary<string, string> GetTitleData()
        {
            return new Dictionary<string, string>(TitleData);
        }

        // The gift behind a promotion code, or null when there is none (left).
        public static int[] CollectGift(string code)
        {
            int[] gift;
            if (!GiftCodes.TryGetValue(code, out gift))
                return null;
            GiftCodes.Remove(code);
            return gift;
        }
    }
}
