/*
 * Integration tests that call the ASMX, WCF and REST service classes directly in process, all
 * against one shared database. They expect authors with last names Hugo, Zola and Camus and users
 * bob and alice to be there already, because First and Single throw when a match is missing. Rows
 * accumulate across runs, so each test uses unique titles and looks up only its own books.
 */
using System;
using System.Linq;
using bookstore.Data;
using bookstore.Services;
using bookstore.ServicesREST;
using bookstore.ServicesWCF;
using Xunit;

namespace bookstore.Tests
{
    public class ServicesTests
    {
        /// <summary>
        /// The GUID suffix keeps each title unique, so SearchBook and Single find only the book
        /// this test just added, whatever earlier runs left behind.
        /// </summary>
        static string NewTitle() => "Title " + Guid.NewGuid();

        /// <summary>
        /// Stores the book through the ASMX service, then reads it back through REST by title, so
        /// the returned Book carries the Id the database assigned along with its authors and
        /// buyers.
        /// </summary>
        static Book AddBook(string title, double price, string authorLastName)
        {
            var author = new bookstoreContainer().AuthorSet.First(a => a.LastName == authorLastName);
            new Bookstore().AddBook(title, price, author.Id);
            return new BookstoreREST().SearchBook(title);
        }

        [Fact]
        public void AsmxHelloWorld() => Assert.Equal("Hello World", new Bookstore().HelloWorld());

        [Fact]
        public void AsmxAddBookStoresItWithItsAuthor()
        {
            var title = NewTitle();
            var book = AddBook(title, 12.5, "Hugo");
            Assert.Equal(12.5, book.Price);
            Assert.Equal("Hugo", book.Authors.Single().LastName);
            Assert.Contains(new Bookstore().GetBooks(), b => b.Id == book.Id && b.Title == title);
        }

        [Fact]
        public void AsmxBuyBookRecordsThePurchase()
        {
            var book = AddBook(NewTitle(), 3, "Zola");
            var bob = new BookstoreREST().GetUsers().Single(u => u.Username == "bob");
            new Bookstore().BuyBook(book.Id, bob.Id);
            Assert.Contains(new BookstoreREST().SearchBook(book.Title).Users, u => u.Username == "bob");
        }

        [Fact]
        public void AsmxGetBooksWithAuthorsOrdersByLastNameFirstNameTitle()
        {
            // The "A " and "B " prefixes fix the title order between the two Zola books. Camus
            // sorts before Zola by last name, so the expected positions are camus, then zolaA,
            // then zolaB, whatever the insertion order.
            var zolaB = AddBook("B " + NewTitle(), 1, "Zola");
            var zolaA = AddBook("A " + NewTitle(), 1, "Zola");
            var camus = AddBook(NewTitle(), 1, "Camus");
            var list = new Bookstore().GetBooksWithAuthors();
            // FindIndex gives -1 for a book missing from the list, so the indexing below throws
            // instead of passing.
            int Index(Book book) => list.FindIndex(b => b.id == book.Id);
            Assert.Equal("Emile Zola", list[Index(zolaA)].author);
            Assert.Equal(zolaA.Title, list[Index(zolaA)].title);
            Assert.True(Index(camus) < Index(zolaA) && Index(zolaA) < Index(zolaB));
        }

        [Fact]
        public void WcfDoWork() => new BookstoreWCF().DoWork();

        [Fact]
        public void WcfGetBooksLoadsAuthorsAndUsersLazily()
        {
            var book = AddBook(NewTitle(), 7, "Camus");
            // The REST purchase takes a username and a title, not ids, so this also checks that
            // lookup by title reaches the new book.
            new BookstoreREST().buyBook("alice", book.Title);
            var found = new BookstoreWCF().GetBooks().Single(b => b.Id == book.Id);
            Assert.Equal("Albert", found.Authors.Single().FirstName);
            // Single on both collections also asserts that the book has exactly one author and one
            // buyer.
            Assert.Equal("alice", found.Users.Single().Username);
        }

        [Fact]
        public void RestSayHello() => Assert.Equal("hello", new BookstoreREST().SayHello());

        [Fact]
        public void RestGetBooksAndSearchBook()
        {
            var book = AddBook(NewTitle(), 9.99, "Hugo");
            Assert.Contains(new BookstoreREST().GetBooks(), b => b.Title == book.Title);
            // A title never stored matches nothing, and SearchBook returns null rather than
            // throwing.
            Assert.Null(new BookstoreREST().SearchBook(NewTitle()));
        }

        [Fact]
        public void RestGetBookPriceKeepsCents()
        {
            var book = AddBook(NewTitle(), 9.99, "Hugo");
            // Assert.Equal on doubles compares exactly, so any rounding of 9.99 between storing
            // and reading fails here.
            Assert.Equal(9.99, new BookstoreREST().GetBookPrice(book.Title));
        }

        [Fact]
        public void RestBuyBookShowsInGetUsers()
        {
            var book = AddBook(NewTitle(), 5, "Camus");
            // bob may already own books from earlier runs, so the check below is Contains, not an
            // exact count.
            new BookstoreREST().buyBook("bob", book.Title);
            var bob = new BookstoreREST().GetUsers().Single(u => u.Username == "bob");
            Assert.Contains(bob.Books, b => b.Title == book.Title);
        }
    }
}
