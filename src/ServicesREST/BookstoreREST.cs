/*
 * Implements the REST book contract over the same model. It reads books and users, looks up books
 * by exact title and records a purchase by linking a user to a book. A missing book or user sets
 * an HTTP 404 status on the current web operation instead of throwing.
 */
using System.Data.Objects;
using System.Linq;
using System.ServiceModel.Web;
using bookstore.Data;

namespace bookstore.ServicesREST
{
    public class BookstoreREST : IBookstoreREST
    {
        private ObjectContext objectContext;
        private ObjectSet<Book> bookSet;
        private ObjectSet<User> userSet;

        public BookstoreREST() : this(new bookstoreContainer())
        {
        }

        public BookstoreREST(ObjectContext objectContext)
        {
            this.objectContext = objectContext;
            this.bookSet = objectContext.CreateObjectSet<Book>();
            this.userSet = objectContext.CreateObjectSet<User>();
        }

        public Book[] GetBooks()
        {
            var list = from b in bookSet
                       select b;

            return list.ToArray();
        }

        public Book SearchBook(string title)
        {
            // Title.Equals is translated into the store query, so matching follows the database's
            // string comparison; when several books share a title, the first row returned wins.
            var list = from b in bookSet
                       where b.Title.Equals(title)
                       select b;

            return list.FirstOrDefault();
        }

        public double GetBookPrice(string title)
        {
            var list = from b in bookSet
                       where b.Title.Equals(title)
                       select b;

            var book = list.FirstOrDefault();
            if (book == null)
            {
                WebOperationContext.Current.OutgoingResponse.SetStatusAsNotFound();
                // The 404 status is what tells a missing title apart from a real price, since a
                // stored price could also be 0.
                return 0;
            }
            return book.Price;
        }

        public void buyBook(string username, string title)
        {
            //search book
            var book_list = from b in bookSet
                            where b.Title.Equals(title)
                            select b;
            //search user

            var user_list = from u in userSet
                            where u.Username.Equals(username)
                            select u;

            // FirstOrDefault is where each query actually runs; a duplicate username or title
            // resolves to whichever matching row comes first.
            var book = book_list.FirstOrDefault();
            var user = user_list.FirstOrDefault();
            if (book == null || user == null)
            {
                WebOperationContext.Current.OutgoingResponse.SetStatusAsNotFound();
                return;
            }

            book.Users.Add(user);

            objectContext.SaveChanges();
        }



        public User[] GetUsers()
        {
            var list = from u in userSet
                       select u;

            return list.ToArray();
        }

        public string SayHello()
        {
            return "hello";
        }
    }
}
