/*
 * WCF service over the same model, built like the SOAP and REST classes: one ObjectContext with a
 * typed ObjectSet per entity type, and its one query returns every book as an array.
 */
using System.Linq;

using System.Data.Objects;
using bookstore.Data;
using bookstore.Data.DTOs;

namespace bookstore.ServicesWCF
{
    public class BookstoreWCF : IBookstoreWCF
    {
        private ObjectContext objectContext;

        private ObjectSet<Book> bookSet;
        private ObjectSet<Author> authorSet;
        private ObjectSet<User> userSet;

        public BookstoreWCF() : this(new bookstoreContainer())
        {
        }

        public BookstoreWCF(ObjectContext objectContext)
        {
            this.objectContext = objectContext;
            this.bookSet = objectContext.CreateObjectSet<Book>();
            this.authorSet = objectContext.CreateObjectSet<Author>();
            this.userSet = objectContext.CreateObjectSet<User>();
        }
        public void DoWork()
        {
        }
        public Book[] GetBooks()
        {
            var list = from b in bookSet
                       select b;

            // ToArray runs the query and materializes every book as an entity tracked by this
            // context.
            return list.ToArray();
        }
    }
}
