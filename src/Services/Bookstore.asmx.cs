/*
 * SOAP web service over the Entity Framework model. Each instance holds one ObjectContext and
 * typed ObjectSets created from it. It reads books and authors through LINQ queries and records
 * new books and purchases by linking tracked entities before calling SaveChanges on that same
 * context. Failed lookups surface as SOAP client faults.
 */
using System.Collections.Generic;
using System.Linq;
using System.Web.Services;
using System.Web.Services.Protocols;
using System.Data.Objects;
using bookstore.Data;
using System.ComponentModel;
using bookstore.Data.DTOs;

namespace bookstore.Services
{
    [WebService(Namespace = "http://tempuri.org/")]
    [WebServiceBinding(ConformsTo = WsiProfiles.BasicProfile1_1)]
    [System.ComponentModel.ToolboxItem(false)]
    public class Bookstore : System.Web.Services.WebService
    {
        private ObjectContext objectContext;

        private ObjectSet<Book> bookSet;
        private ObjectSet<Author> authorSet;
        private ObjectSet<User> userSet;

        public Bookstore() : this(new bookstoreContainer())
        {

        }

        /// <summary>
        /// The parameterless CreateObjectSet calls resolve each set by entity type, and all three
        /// sets share this context, so objectContext.SaveChanges saves changes made to any entity
        /// they return.
        /// </summary>
        public Bookstore(ObjectContext objectContext)
        {
            this.objectContext = objectContext;
            this.bookSet = objectContext.CreateObjectSet<Book>();
            this.authorSet = objectContext.CreateObjectSet<Author>();
            this.userSet = objectContext.CreateObjectSet<User>();
        }

        [WebMethod]
        public string HelloWorld()
        {
            return "Hello World";
        }

        [WebMethod]
        public List<Book> GetBooks()
        {
            return bookSet.ToList();
        }

        [WebMethod]
        public void AddBook(string title, double price, int authorId)
        {
            // The book is never added to bookSet: linking it to the tracked author below brings it
            // into the context as Added, so SaveChanges inserts the book and the link together.
            var book = new Book();
            book.Price = price;
            book.Title = title;

            var query = from a in authorSet
                        where a.Id == authorId
                        select a;

            var author = query.FirstOrDefault();
            // Checked before anything is saved, so an unknown authorId leaves the store untouched
            // and the caller receives a client fault.
            if (author == null)
                throw new SoapException("No author with id " + authorId, SoapException.ClientFaultCode);

            //se veut l'equivalence entre le bouquin et l'auteur
            book.Authors.Add(author);

            objectContext.SaveChanges();
        }

        [WebMethod]
        public void BuyBook(int bookId, int userId)
        {
            var bookQuery = from b in bookSet
                            where b.Id == bookId
                            select b;

            var book = bookQuery.FirstOrDefault();

            var userQuery = from u in userSet
                            where u.Id == userId
                            select u;

            var user = userQuery.FirstOrDefault();
            // Both lookups have already run by this point; one combined fault covers either id
            // being missing.
            if (book == null || user == null)
                throw new SoapException("No book with id " + bookId + " or no user with id " + userId, SoapException.ClientFaultCode);

            user.Books.Add(book);

            objectContext.SaveChanges();
        }

        [WebMethod]
        public List<BookWithAuthors> GetBooksWithAuthors()
        {
            // Returns one row per book and author pair: a book with two authors gives two rows,
            // and a book without authors gives none. Rows are sorted by author last name, then
            // first name, then title; an author with first name "A" and last name "B" gives author
            // "A B".
            var list = from b in bookSet
                       from a in b.Authors
                       where b.Authors.Contains(a)
                       orderby a.LastName, a.FirstName, b.Title
                       select new BookWithAuthors
                       {
                           id = b.Id,
                           title = b.Title,
                           price = b.Price,
                           author = a.FirstName + " " + a.LastName
                       };

            return list.ToList();
        }
    }
}
