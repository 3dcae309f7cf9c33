/*
 * Declares a WCF web-HTTP contract that maps URL paths to bookstore operations: GET requests list
 * books or users, look up a book or its price by title, or return a greeting at the root, and a
 * POST buys a book for a user. DataHelper.GetKnownTypes supplies the extra types the serializer
 * accepts.
 */
using System;
using System.Web;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.ServiceModel.Description;
using System.ServiceModel.Web;
using bookstore.Data;

namespace bookstore.ServicesREST
{
    [ServiceContract]
    [ServiceKnownType("GetKnownTypes", typeof(DataHelper))]
    public interface IBookstoreREST
    {
        [OperationContract(Name = "GetBooks")]
        [WebGet(UriTemplate = "/books")]
        Book[] GetBooks();

        [WebGet(UriTemplate = "/books/search/{title}")]
        [OperationContract(Name = "SearchBook")]
        Book SearchBook(String title);

        /// <summary>
        /// Only this operation pins its response to JSON; the others use the endpoint's default
        /// format.
        /// </summary>
        [OperationContract(Name = "GetBookPrice")]
        [WebGet(UriTemplate = "/books/price/{title}", ResponseFormat = WebMessageFormat.Json)]
        double GetBookPrice(String title);

        /// <summary>
        /// Both arguments are taken from the URL path segments, and clients see the operation under
        /// the name BuyBook.
        /// </summary>
        [OperationContract(Name = "BuyBook")]
        [WebInvoke(Method = "POST", UriTemplate = "/buyBook/{username}/{bookTitle}")]
        void buyBook(String username, String bookTitle);

        [OperationContract(Name = "GetUsers")]
        [WebGet(UriTemplate = "/users")]
        User[] GetUsers();

        [OperationContract(Name = "SayHello")]
        [WebGet(UriTemplate = "/")]
        String SayHello();
    }
}
