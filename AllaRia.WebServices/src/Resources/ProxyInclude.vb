    '''<summary>
    '''Base of the generated clients: holds the last SOAP request and response as UTF-8 text,
    '''filled in by the application's SOAP message extension.
    '''</summary>
    Public Class SoapMessageCaptureProtocol
        Inherits SoapHttpClientProtocol

        Private _soapRequestUTF8 As String
        Private _soapResponseUTF8 As String

        Public Property SoapRequestUTF8() As String
            Get
                Return _soapRequestUTF8
            End Get
            Set(ByVal value As String)
                _soapRequestUTF8 = value
            End Set
        End Property

        Public Property SoapResponseUTF8() As String
            Get
                Return _soapResponseUTF8
            End Get
            Set(ByVal value As String)
                _soapResponseUTF8 = value
            End Set
        End Property
    End Class
